using System;
using System.Linq;
using AssemblyCSharp;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene objects the tower's jobs reach, wired as the scene and its prefabs wire them. Only what the jobs' code reads
/// is wired; the floor buildings, pop-ups and pages are prefabs that are not shipped.
/// </summary>
static class TowerScene
{
	/// <summary>A behaviour as the scene holds it: made on an inactive object, wired, then woken.</summary>
	public static T Make<T>(Action<T> wire = null) where T : MonoBehaviour
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T made = go.AddComponent<T>();
		wire?.Invoke(made);
		go.SetActive(true);
		return made;
	}

	/// <summary>An object carrying component T.</summary>
	public static T With<T>(Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.SetParent(parent, false);
		return go.AddComponent<T>();
	}

	/// <summary>A linker of the given number of texts, images, extra objects and rects, each a child object.</summary>
	public static ImageTextLinker2D Linker(int texts, int images = 0, int extras = 0, int rects = 0, Transform parent = null)
	{
		ImageTextLinker2D linker = With<ImageTextLinker2D>(parent);
		Transform t = linker.transform;
		linker.TextItems = Enumerable.Range(0, texts).Select(i => With<Text>(t).gameObject).ToArray();
		linker.ImageItem = Enumerable.Range(0, images).Select(i => With<Image>(t).gameObject).ToArray();
		linker.ExtraItem = Enumerable.Range(0, extras).Select(i => With<RectTransform>(t).gameObject).ToArray();
		linker.RectItem = Enumerable.Range(0, rects).Select(i => With<LinkRect2D>(t).GetComponent<RectTransform>()).ToArray();
		return linker;
	}

	/// <summary>The map camera and the icon emitter that flies collected resources to the HUD counters (coins, gems...).</summary>
	public static IconEmitter Emitter()
	{
		IconEmitter found = IconEmitter.GetInstance();
		if (found != null && found.Target.Length == 4) return found;
		if (AutoMapMover.GetInstance() == null || AutoMapMover.GetInstance().GetComponent<Camera>() == null) With<Camera>().gameObject.AddComponent<AutoMapMover>();
		IconEmitter emitter = Make<IconEmitter>(e =>
		{
			e.Target = Enumerable.Range(0, 4).Select(i => new GameObject("counter " + (ResourceType)i)).ToArray();
			e.Icon_pf = With<Image>().gameObject;
			e.Icon_pf.AddComponent<SpriteChooser>();
			With<Text>(e.Icon_pf.transform).gameObject.AddComponent<SelfCountingLabel_Text>();
		});
		// The start's listeners (due 0.2 s after the start) run now, before the tests' objects subscribe.
		EngineLoop.Run(0.3f, 0.1f);
		return emitter;
	}

	/// <summary>
	/// The tower with a floor object for every level of the profile (TowerFloorScript.ResetOutlook), the map camera
	/// far above them. A floor in the camera's range loads its building (FloorPf/*), a prefab that is not shipped, so
	/// none is in range: the floors are the prefab's objects (Floor_pf) with no building, each still at floor 1.
	/// </summary>
	public static TowerFloorScript Tower()
	{
		Emitter();
		AutoMapMover.GetInstance().transform.position = new Vector3(0, 5.6f * 1000, -10);
		TestGame.Scene<ConveyorManager>();
		TowerFloorScript tower = TowerFloorScript.GetInstance();
		if (tower == null || tower.Floor_pf.GetComponent<SingleFloorScript>() == null)
			tower = Make<TowerFloorScript>(t => t.Floor_pf = FloorPrefab().gameObject);
		tower.SetIsTutor(false);
		tower.SetTutorNum(-999);
		tower.ResetOutlook();
		return tower;
	}

	/// <summary>The floor prefab's object: its status signs and the bubble CheckProduct and CheckHaveMoney set.</summary>
	static SingleFloorScript FloorPrefab()
	{
		return Make<SingleFloorScript>(floor =>
		{
			floor.Shop_ITL = Linker(0, 0, 4, 3, floor.transform);
			floor.Bubble_Icon = With<Image>(floor.transform).gameObject.AddComponent<SpriteChooser>();
			floor.Bubble_Icon.item = new[] { Resources.Load<Sprite>("no stock"), Resources.Load<Sprite>("stock ready") };
		});
	}

	/// <summary>The zoomed floor view's room-upgrade panel, opened on a floor (0-based) as ZoomUIScript.Upgrade opens it.</summary>
	public static RoomUpgradeBoxScript UpgradePanel(int floor, DataObject.UserShopRoom room)
	{
		ZoomView();
		RoomUpgradeBoxScript panel = Make<RoomUpgradeBoxScript>(box =>
		{
			box.ITL = Linker(5, 0, 0, 1, box.transform);
			box.shopItem = Enumerable.Range(0, 5).Select(i => Linker(4, 2, 0, 2, box.transform)).ToArray();
			box.splash = Enumerable.Range(0, 5).Select(i => With<ParticleSystem>(box.transform)).ToArray();
			box.chipIndicator = With<Text>(box.transform).gameObject.AddComponent<SelfCountingLabel_Text>();
		});
		panel.Setup(floor, room);
		return panel;
	}

	/// <summary>
	/// The zoomed floor view, with its product-assign panel (which shows no room until a floor is zoomed), its promotion panel
	/// (which leaving the view closes) and its floor-buff box (texts 5, 6 and 8, time fill 2, panel 4): the scene's when wired so.
	/// </summary>
	public static ZoomUIScript ZoomView()
	{
		ZoomUIScript found = ZoomUIScript.GetInstance();
		if (found != null && found.ITL.ExtraItem.Length == 5) return found;
		return Make<ZoomUIScript>(zoom =>
		{
			zoom.ITL = Linker(9, 3, 5, 0, zoom.transform);
			zoom.FloorText = Linker(0, 0, 0, 0, zoom.transform);
			zoom.CharAssignUI = With<CharAssignUIScript>(zoom.transform).gameObject;
			zoom.staffPromoteScript = With<StaffPromoteScript>(zoom.transform);
		});
	}

	/// <summary>The ground floor's entrance with its four market shops: open shop, building site, build sign for each.</summary>
	public static EntranceScript Entrance()
	{
		return Make<EntranceScript>(entrance =>
		{
			entrance.Pool = new[] { new GameObject("pool"), new GameObject("pool") };
			entrance.ResourcesShops = Enumerable.Range(0, 4).Select(i => new GameObject("shop")).ToArray();
			entrance.ResourcesShops_Cons = Enumerable.Range(0, 4).Select(i => new GameObject("sign")).ToArray();
			entrance.ResourcesShops_Cons_Ing = Enumerable.Range(0, 4).Select(i => With<SuperMarket_ConstrucingObj>().gameObject).ToArray();
		});
	}

	/// <summary>The office and avatar upgrade page with its item list; returns a cell of the list, showing the given item.</summary>
	public static UpgradeItemObj UpgradePageCell(DataObject.UserUpgradeItem item)
	{
		TestGame.Scene<SpriteChooserHelper>().AbilityIconSC = With<SpriteChooser>();
		UpgradeItemObj cellPrefab = Make<UpgradeItemObj>(cell => cell.UnlockedText = With<TextMeshProUGUI>(cell.transform).gameObject);
		Make<UpgradeOfficeManager>(page =>
		{
			Transform list = new GameObject("Scroll View").transform;
			new GameObject("Container").transform.SetParent(list, false);
			page.upgradeObjectController = With<UpgradeObjectController>(list);
			page.upgradeObjectController.ListObject_pf = cellPrefab;
			page.OfficeSC = With<SpriteChooser>();
			page.AvatarSC = With<SpriteChooser>();
		});
		UpgradeItemObj shown = UnityEngine.Object.Instantiate(cellPrefab);
		shown.Setup(0, item, null);
		return shown;
	}
}

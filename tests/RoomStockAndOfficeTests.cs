using System.Linq;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using Xunit;

// A room's stock: a seller stocking products on a new room's belt, the customers a stocked room counts as its visitors;
// the office positions page: opening a position and putting a staff member on it.
public class RoomStockAndOfficeTests : System.IDisposable
{
	readonly UserProfile profile;

	public RoomStockAndOfficeTests()
	{
		profile = EconomyTests.Profile();
		TowerScene.Tower();
		StaffRig.Single<BigUIScript>();
		StaffRig.Single<SmallUIScript>();
		StaffRig.Ship<TextInputter>("Ellis/NotificationText");
	}

	public void Dispose()
	{
		if (TheMenuScript.GetInstance() != null) TheMenuScript.GetInstance().UiCenter("None"); // the menu's page closes
		StaffRig.Close();
		EngineLoop.Run(3f, 1f); // what the pages left queued (delayed calls, tweens) runs out here, not in a later test
	}

	/// <summary>A room's seller (its first employee): employee 4.</summary>
	UserEmployee Seller(int floor)
	{
		UserEmployee seller = profile.getUserEmployeeMap()[4];
		profile.getUserShopRoomMap()[floor].getUserShopRoomEmployeeMap()[1] = seller;
		seller.setEmployeeWorkingFloor(floor);
		return seller;
	}

	/// <summary>A player's drag of a product from the stocking panel onto the seller (the panel's drop area, under the mouse).</summary>
	static void Drag(CharAssignUIScript panel, int product)
	{
		GameObject icon = TowerScene.With<RectTransform>(panel.transform).gameObject;
		icon.name = product.ToString();
		panel.outFlash.anchoredPosition = Vector2.zero;
		panel.outFlash.sizeDelta = new Vector2(5000, 5000);
		panel.OnBeginDrag(icon);
		Input.MouseHeld = true;
		try
		{
			EngineLoop.Frame(0.1f);
		}
		finally
		{
			Input.MouseHeld = false;
		}
		panel.OnEndDrag();
	}

	[Fact]
	public void ANewRoomsSellerTakesAProductQueuesASecondAndRefusesAThird()
	{
		UserEmployee seller = Seller(1);
		// The storage holds the ingredients of the first floor's product 1 for many.
		UserShopItem product = profile.getUserShopRoomMap()[1].getUserShopRoomItemMap()[1];
		foreach (int res in new[] { (int)product.getShopItemRes1(), (int)product.getShopItemRes2() })
			if (res != 0) profile.getUserProjectInventoryMap()[res] = fakeProfile.CreateInventory(res, 100);
		// The product images are the product icons' first images; the products' art is not shipped (ShopItemUtils finds
		// no icon), so the icons hold none.
		CharAssignUIScript panel = StaffRig.Page<CharAssignUIScript>(p => p.ProdImage = p.Product_ITL.Select(icons => icons.GetImage(0)).ToArray());
		foreach (ImageTextLinker2D icons in panel.Product_ITL.Append(panel.Header_ITL).Append(panel.XPMenuII_ITL))
			foreach (GameObject icon in icons.ImageItem) icon.GetComponent<UnityEngine.UI.Image>().sprite = null;
		EngineLoop.Frame(0.1f); // it starts hidden; ZoomUIScript shows it for the zoomed floor's seller
		panel.gameObject.SetActive(true);
		panel.Setup(0, seller);

		Drag(panel, 1);
		// The floor objects have no building (FloorPf/*, not shipped): showing the queued product's icon on the floor
		// stops there, after the product is queued.
		Assert.Contains("at SingleFloorScript.CheckProduct(", Assert.ThrowsAny<System.Exception>(() => Drag(panel, 1)).StackTrace);
		Drag(panel, 1);

		Assert.Equal(1, (int)seller.getEmployeeStockItemId());
		Assert.True(seller.getEmployeeStock() > 0);
		Assert.Single(seller.getEmployeeWorkingQueue());
	}

	/// <summary>
	/// A floor's people (its FloorController's CharacterManager) with its seller shown, as FloorController.Setup makes them: the
	/// floor's walks, the walker prefabs and the customers' looks are prefabs that are not shipped, made here as they hold them.
	/// </summary>
	CharacterManager Customers(int floor)
	{
		for (int look = 1; look <= 6; look++)
		{
			CustImageLib frames = StaffRig.Ship<CustImageLib>("Melsatix/CustImage/Cust_" + look);
			frames.FrontWalkOrder = frames.RearWalkOrder = new[] { 0, 1, 2, 3, 4, 5 };
		}
		CharacterManager customers = StaffRig.Page<CharacterManager>(c =>
		{
			// The floor's walks: from the door (point 1) to two places (points 2 and 3) for the seller and the customers.
			c.pathManager.WayPoint = Enumerable.Range(0, 3).Select(i => new GameObject("point").transform).ToList();
			c.pathManager.WayPoint[1].position = new Vector3(-1, 0, 0);
			c.pathManager.WayPoint[2].position = new Vector3(1, 0, 0);
			c.pathManager.ManagerPath1 = new[] { 1, 2 };
			c.pathManager.ManagerPath2 = new[] { 1, 3 };
			c.pathManager.CustomerPath1 = new[] { 1, 2 };
			c.pathManager.CustomerPath2 = new[] { 1, 3 };
			c.pathManager.CustomerExitPath = new[] { 1 };
			c.pathManager.Setup();
			MovingCharScript walker = StaffRig.Prefab<MovingCharScript>();
			walker.SitBody.AddComponent<SpriteRenderer>();
			walker.fireLoop.gameObject.AddComponent<SpriteRenderer>();
			foreach (ParticleSystem skill in walker.skillPE) skill.gameObject.AddComponent<SpriteRenderer>();
			c.Char_pf = walker.gameObject;
			MovingCustScript customer = StaffRig.Prefab<MovingCustScript>();
			foreach (ParticleSystem skill in customer.skillPE) skill.gameObject.AddComponent<SpriteRenderer>();
			c.Cust_pf = customer.gameObject;
		});
		customers.MakeEmployee(profile.getUserShopRoomMap()[floor].getUserShopRoomEmployeeMap()[1], floor);
		return customers;
	}

	[Fact]
	public void AStockedRoomCountsTheCustomersArrivingByTheElevatorAndAnEmptyOneDoesNot()
	{
		UserEmployee seller = Seller(2);
		UserShopRoom room = profile.getUserShopRoomMap()[2];
		int visitors = room.getUserShopRoomVisitor();
		CharacterManager customers = Customers(2);

		customers.AddCust();
		EngineLoop.Run(1.5f, 0.1f);
		Assert.Equal(visitors, (int)room.getUserShopRoomVisitor());

		seller.setEmployeeStock(10);
		customers.AddCust();
		EngineLoop.Run(1.5f, 0.1f);
		Assert.Equal(visitors + 1, (int)room.getUserShopRoomVisitor());
	}

	/// <summary>
	/// The office positions page as its prefab (Melsatix/OfficePosition) holds it: the list of positions beside its
	/// Container, the list's row (a position and its holder) and the panel a row shows to open the next position.
	/// </summary>
	internal static void ShipOfficePositionsPage()
	{
		if (ResourceManager.GetInstance() == null) // the loading scene's manager, gone with its scene, still loads the page
			Object.Destroy(TowerScene.Make<ResourceManager>().gameObject);
		OfficePositionScript page = StaffRig.Ship<OfficePositionScript>("Melsatix/OfficePosition");
		OfficePosController list = page.officePosController;
		if (list.ListObject_pf.controller == list) return; // shipped and wired already
		new GameObject("Container").transform.SetParent(list.transform.parent, false);
		Object.Destroy(list.ListObject_pf.controller.gameObject); // a row's list is the page's
		list.ListObject_pf.controller = list;
		StaffRig.Add<ImageTextLinker2D>(list.ListObject_pf.OpenNewPos_pf);
		EngineLoop.Frame(0.1f);
	}

	/// <summary>The rows the open positions page lists, in order.</summary>
	internal static OfficePosObject[] PositionRows()
	{
		EngineLoop.Frame(0.1f); // the rows a reload dropped go
		OfficePosController list = Object.FindObjectsOfType<OfficePositionScript>().Single(p => p.gameObject.activeInHierarchy).officePosController;
		return list.myScroller.gameObject.GetComponentsInChildren<OfficePosObject>(false);
	}

	static string Shown(ImageTextLinker2D row, int text) { return row.TextItems[text].GetComponent<UnityEngine.UI.Text>().text; }

	[Fact]
	public void TheOfficePositionsPageListsThePositionsOpensTheNextForItsCostAndShowsTheStaffPutOnOne()
	{
		ShipOfficePositionsPage();
		double coins = profile.getUserCoins();

		TestGame.Scene<TheMenuScript>().UiCenter("OfficePos");
		OfficePosObject[] rows = PositionRows();
		Assert.Equal(2, rows.Length);
		Assert.Equal("Intern", Shown(rows[0].ITL, 1));
		Assert.Matches(@"^Shop income \+[1-9]\d*%$", Shown(rows[0].ITL, 3));
		ImageTextLinker2D toOpen = rows[1].gameObject.GetComponentsInChildren<ImageTextLinker2D>(false).Single(l => l != rows[1].ITL);
		Assert.Equal("Clerk", Shown(toOpen, 0));

		rows[1].controller.OpenPos();
		rows = PositionRows();
		rows[2].PutChar(4);
		rows = PositionRows();

		Assert.Equal(coins - EmployeeDatabase.getInstance().GetPositionMap()[2].getPositionUnlockCost(), (double)profile.getUserCoins());
		Assert.Equal(3, (int)profile.getUserEmployeeCap());
		Assert.Equal(2, (int)profile.getUserEmployeeMap()[4].getEmployeePositionID());
		Assert.Equal(new[] { "Intern", "Clerk" }, new[] { Shown(rows[0].ITL, 1), Shown(rows[2].ITL, 1) });
		Assert.Equal(GameText.getInstance().GetEmployeeName(4), Shown(rows[2].ITL, 2));
	}

	[Fact]
	public void WithEveryOfficePositionOpenPressingToOpenAnotherChargesNothing()
	{
		ShipOfficePositionsPage();
		profile.setUserEmployeeCap(10); // positions 1 to 9 all open
		profile.setUserCoins(5000000);

		TestGame.Scene<TheMenuScript>().UiCenter("OfficePos");
		OfficePosObject[] rows = PositionRows();
		rows[1].controller.OpenPos();

		Assert.Equal(5000000, (double)profile.getUserCoins());
		Assert.Equal(10, (int)profile.getUserEmployeeCap());
		Assert.Equal(9, PositionRows().Length);
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The staff pages' prefabs are not shipped; a page here is made as its prefab would hold it. Its serialized lists of
/// objects get blank slots (each slot carries the texts, image, button, sprite chooser and child objects the pages
/// read off their slots; a list of the game's own parts holds five), its art lists blank art (a sprite sheet 128
/// sprites), its blank objects the same components, and its unwired references to the game's own behaviours blank
/// ones, filled the same way to a depth; a reference to a scene singleton gets the scene's one (TestGame.Scene).
/// </summary>
public static class StaffRig
{
	const int Slots = 16, Parts = 5;

	/// <summary>A page or panel of type T as its prefab holds it: filled (then wired as given) before it wakes.</summary>
	public static T Page<T>(Action<T> wire = null) where T : MonoBehaviour
	{
		T page = (T)Make(typeof(T), null, 4, made => wire?.Invoke((T)made));
		pages.Add(page.gameObject);
		return page;
	}

	static readonly List<GameObject> pages = new List<GameObject>();

	/// <summary>Removes the pages made so far and those the game opened (of the given types), so later frames do not run them.</summary>
	public static void Close(params Type[] opened)
	{
		foreach (Type type in opened)
			foreach (Object page in Object.FindObjectsOfType(type)) pages.Add(((Component)page).gameObject);
		foreach (GameObject page in pages)
		{
			page.SetActive(false);
			Object.Destroy(page);
		}
		pages.Clear();
	}

	/// <summary>The scene's singleton of type T, its unwired references and unfilled slots filled (what the scene wired stays); a new one
	/// is filled before it wakes, its references to the given depth.</summary>
	public static T Single<T>(int depth = 2) where T : MonoBehaviour
	{
		T single = Object.FindObjectOfType<T>();
		if (single == null) return (T)Make(typeof(T), null, depth);
		Fill(single, depth - 1, true);
		return single;
	}

	/// <summary>A component T added to an object of a page, filled as the page is.</summary>
	public static T Add<T>(GameObject go, Action<T> wire = null) where T : MonoBehaviour
	{
		T added = go.AddComponent<T>();
		wire?.Invoke(added);
		Fill(added, 3);
		return added;
	}

	static GameObject assets;

	/// <summary>A prefab of a T shipped at a path (Resources.Ship), unless one is shipped there already.</summary>
	public static T Ship<T>(string path) where T : MonoBehaviour
	{
		GameObject shipped = Resources.Load(path) as GameObject;
		if (shipped != null && shipped.GetComponent<T>() != null) return shipped.GetComponent<T>();
		T prefab = Prefab<T>();
		Resources.Ship(path, prefab.gameObject);
		return prefab;
	}

	/// <summary>A prefab of a T, filled as a page is; it waits under an inactive holder, its copies wake.</summary>
	public static T Prefab<T>() where T : MonoBehaviour
	{
		if (assets == null) { assets = new GameObject("Assets"); assets.SetActive(false); }
		return (T)Make(typeof(T), assets.transform, 4);
	}

	static Component Make(Type type, Transform parent, int depth, Action<Component> wire = null)
	{
		GameObject go = new GameObject(type.Name);
		go.SetActive(false);
		go.transform.SetParent(parent, false);
		Dress(go);
		Component made = go.GetComponent(type) ?? go.AddComponent(type);
		if (made is MonoBehaviour && depth > 0) Fill(made, depth - 1);
		wire?.Invoke(made);
		go.SetActive(true);
		return made;
	}

	static object Slot(Type type, Transform parent, int depth, GameObject[] children)
	{
		if (type != typeof(GameObject)) return Make(type, parent, depth);
		GameObject go = new GameObject("slot");
		go.transform.SetParent(parent, false);
		Dress(go);
		Fill(go.AddComponent<SpriteChooser>(), 0);
		go.AddComponent<ChildRedirector>().ObjectMap = children;
		return go;
	}

	/// <summary>The child objects the slots of one array point at (a slot's ChildRedirector): shared, so a page stays small.</summary>
	static GameObject[] Children(Transform parent)
	{
		GameObject[] children = new GameObject[5];
		for (int i = 0; i < children.Length; i++)
		{
			children[i] = new GameObject("child");
			children[i].transform.SetParent(parent, false);
			Dress(children[i]);
		}
		return children;
	}

	/// <summary>A blank object of the page carries what the page's code reads off such objects: texts, an image, a button, a canvas.</summary>
	static void Dress(GameObject go)
	{
		if (go.GetComponent<Text>() == null) go.AddComponent<Text>();
		Image image = go.GetComponent<Image>() ?? go.AddComponent<Image>();
		if (image.sprite == null) image.sprite = Resources.Load<Sprite>(go.name);
		if (go.GetComponent<Button>() == null) go.AddComponent<Button>();
		if (go.GetComponent<Canvas>() == null) go.AddComponent<Canvas>();
		if (go.GetComponent<TMPro.TextMeshProUGUI>() == null) go.AddComponent<TMPro.TextMeshProUGUI>();
	}

	static bool IsSingleton(Type type)
	{
		foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (f.FieldType == type) return true;
		return false;
	}

	static void Fill(Component c, int depth, bool keepWired = false)
	{
		for (Type t = c.GetType(); t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
				Type type = f.FieldType;
				Type element = type.IsArray ? type.GetElementType() : null;
				if (element != null && typeof(Object).IsAssignableFrom(element) && element != typeof(GameObject) && !typeof(Component).IsAssignableFrom(element))
				{
					Array wired = (Array)f.GetValue(c);
					if (keepWired && wired != null && Array.IndexOf(wired, null) < 0) continue;
					Array art = Array.CreateInstance(element, element == typeof(Sprite) ? 128 : Slots);
					for (int i = 0; i < art.Length; i++) art.SetValue(Resources.Load(f.Name, element), i);
					f.SetValue(c, art);
				}
				else if (element == typeof(GameObject) || (element != null && typeof(Component).IsAssignableFrom(element)))
				{
					Array slots = (Array)f.GetValue(c);
					// A list of the game's own parts (the rows of a page, its walkers) holds five; a list of objects sixteen.
					int count = typeof(MonoBehaviour).IsAssignableFrom(element) && element.Assembly != typeof(MonoBehaviour).Assembly ? Parts : Slots;
					if (slots != null && (slots.Length >= count || keepWired) && Array.IndexOf(slots, null) < 0) continue;
					slots = Array.CreateInstance(element, count);
					GameObject[] children = element == typeof(GameObject) ? Children(c.transform) : null;
					for (int i = 0; i < count; i++) slots.SetValue(Slot(element, c.transform, depth, children), i);
					f.SetValue(c, slots);
				}
				else if (type.Assembly == typeof(MonoBehaviour).Assembly && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
				{
					Object blank = (Object)f.GetValue(c);
					if (blank != null && !keepWired) Dress(blank is GameObject ? (GameObject)blank : ((Component)blank).gameObject);
				}
				else if (typeof(MonoBehaviour).IsAssignableFrom(type) && f.GetValue(c) == null)
				{
					if (IsSingleton(type))
						f.SetValue(c, typeof(TestGame).GetMethod("Scene").MakeGenericMethod(type).Invoke(null, null));
					else
						f.SetValue(c, Make(type, c.transform, depth));
				}
			}
	}
}

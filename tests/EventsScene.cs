using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene parts the event, mission and shop jobs reach, wired as the main scene wires them: sound, the icon
/// emitter (which credits the profile), the side bars the mission progress shows on, the UI canvases, the sprite
/// sets, and the few prefabs these jobs load (the pop-up message, the reward particles).
/// </summary>
public static class EventsScene
{
	public static readonly List<string> Errors = new List<string>();

	static EventsScene()
	{
		Debug.LogWritten += (type, text) => { if (type == LogType.Error || type == LogType.Exception) Errors.Add(text); };
	}

	/// <summary>A fresh test profile in a scene holding the shared singletons; the errors logged so far are cleared.</summary>
	public static DataObject.UserProfile Start()
	{
		DataObject.UserProfile profile = TestGame.NewProfile();
		if (!built) Build();
		EngineLoop.Run(0.2f, 0.1f); // what other tests left queued (delayed calls, tweens) runs out first
		Errors.Clear();
		return profile;
	}

	static bool built;

	static void Build()
	{
		built = true;
		TestGame.Scene<SoundFXManager>();
		TestGame.Scene<BigUIScript>();
		TestGame.Scene<RightSideButtonManager>();
		TestGame.Scene<AchievementCheckManager>();
		TestGame.Scene<TheMenuScript>();
		Make<AssemblyCSharp.NextBuildingScript>(n => n.countingValue = TestGame.Object("Count", typeof(Text)).AddComponent<AssemblyCSharp.SelfTextCountingLabel>());
		Make<BottomNotice>(b => b.TextObject = Labelled("Notice"));
		Make<LeftSideButtonManager>(l =>
		{
			l.ShareStorageBar_Clone = new GameObject("Bar").AddComponent<ShareStorageBar>();
			l.barIconSprite = new Sprite[10];
		});
		Make<SpriteChooserHelper>(h =>
		{
			foreach (FieldInfo f in typeof(SpriteChooserHelper).GetFields())
				if (f.FieldType == typeof(SpriteChooser)) f.SetValue(h, Chooser(f.Name));
		});
		TowerScene.Emitter();
		Labelled(Prefab("Ellis/NotificationText"));
		Prefab("Dana/particle/GemBusrt").AddComponent<ParticleSystem>();
		Prefab("Melsatix/particle/StarBurst").AddComponent<ParticleSystem>();
		EngineLoop.Run(0.3f, 0.1f); // the singletons start; so does the start's GameStartUpManager, whose listeners this scene lacks
	}

	/// <summary>Fails with what was logged as an error since Start (a behaviour's or a tween's exception is logged, not thrown).</summary>
	public static void NoErrors()
	{
		if (Errors.Count > 0) Xunit.Assert.Fail(string.Join("\n", Errors));
	}

	/// <summary>A behaviour woken after its scene references are wired.</summary>
	public static T Make<T>(Action<T> wire) where T : MonoBehaviour
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T behaviour = go.AddComponent<T>();
		wire(behaviour);
		go.SetActive(true);
		return behaviour;
	}

	public static GameObject[] Objects(int count)
	{
		GameObject[] objects = new GameObject[count];
		for (int i = 0; i < count; i++) objects[i] = new GameObject("Item" + i);
		return objects;
	}

	public static SpriteChooser Chooser(string name)
	{
		SpriteChooser chooser = TestGame.Object(name, typeof(Image)).AddComponent<SpriteChooser>();
		chooser.item = Enumerable.Repeat(new Sprite(), 128).ToArray();
		return chooser;
	}

	/// <summary>An object whose TextInputter writes its first text to a label.</summary>
	public static GameObject Labelled(GameObject go)
	{
		go.AddComponent<TextInputter>().TextItems[0] = TestGame.Object("Text", typeof(Text));
		return go;
	}

	static GameObject Labelled(string name) { return Labelled(new GameObject(name)); }

	static GameObject assets;

	/// <summary>A prefab shipped at a path. It waits under an inactive holder, as an asset takes no frames; its copies wake.</summary>
	public static GameObject Prefab(string path)
	{
		if (assets == null) { assets = new GameObject("Assets"); assets.SetActive(false); }
		GameObject prefab = new GameObject(path);
		prefab.transform.SetParent(assets.transform);
		Resources.Ship(path, prefab);
		return prefab;
	}

	public static T Prefab<T>(string path, Action<T> wire) where T : MonoBehaviour
	{
		T behaviour = Prefab(path).AddComponent<T>();
		wire(behaviour);
		return behaviour;
	}

	/// <summary>Whether the last pop-up message shown carries the text of this id.</summary>
	public static bool Shown(int textId)
	{
		string text = GameText.getInstance().langMap[textId];
		foreach (Text label in UnityEngine.Object.FindObjectsOfType<Text>())
			if (label.text == text && label.gameObject.activeInHierarchy) return true;
		return false;
	}
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

// The game's tables and profile live in static singletons, so the tests share one process-wide start and run one at a time,
// the test classes in the order of their names (ByName), so that each run repeats the scene the last one built.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("ByName", "Tests")]

public class ByName : ITestCollectionOrderer
{
	public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
	{
		return testCollections.OrderBy(collection => collection.DisplayName, StringComparer.Ordinal);
	}
}

/// <summary>
/// Starts the game once per test process as the scene does: GameStartUpManager wakes with its test flags,
/// its Awake runs the table chain and builds the test profile. What the start logged as an error is kept.
/// </summary>
public static class TestGame
{
	static bool started;
	public static readonly List<string> StartErrors = new List<string>();

	public static void Start()
	{
		if (started) return;
		started = true;
		Application.SetDataFolder(Path.Combine(Path.GetTempPath(), "tower-tests-" + Guid.NewGuid().ToString("N")));
		Action<LogType, string> collect = (type, text) => { if (type == LogType.Error || type == LogType.Exception) StartErrors.Add(text); };
		Debug.LogWritten += collect;
		var go = new GameObject("GameStartUpManager");
		go.SetActive(false);
		var manager = go.AddComponent<GameStartUpManager>();
		manager.isTesting = true;
		manager.isSkipTutor = true;
		go.SetActive(true);
		Debug.LogWritten -= collect;
	}

	/// <summary>A fresh test profile (skipped intro: one room per unlock level), as the start's test flags build it.</summary>
	public static DataObject.UserProfile NewProfile()
	{
		Start();
		fakeProfile.MakeFakeProfile(true, false, false, false, false);
		return StaticHelper.GetUserProfile();
	}

	/// <summary>A new scene object with these components, as the scene holds it.</summary>
	public static GameObject Object(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	/// <summary>The scene's behaviour of type T: the one awake in the scene, or a new one on its own object.</summary>
	public static T Scene<T>() where T : MonoBehaviour
	{
		T found = UnityEngine.Object.FindObjectOfType<T>();
		return found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>();
	}
}

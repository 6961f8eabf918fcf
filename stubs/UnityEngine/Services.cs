// Stand-in for the Unity engine: Debug (to the console), Application, Screen, Input (no touches, a
// mouse button a test holds), PlayerPrefs (kept in a file under the data folder), Resources
// (TextAssets read from the shipped Resources folder, blank art, no prefabs) and the asset types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum LogType { Error, Warning = 2, Log, Exception }

	public static class Debug
	{
		/// <summary>Every line the game logs, in order, as well as on the console.</summary>
		public static event Action<LogType, string> LogWritten;

		static void Write(LogType type, object message)
		{
			var text = message == null ? "Null" : message.ToString();
			LogWritten?.Invoke(type, text);
			Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
		}

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void LogException(Exception exception, Object context) { Write(LogType.Exception, (context != null ? context.GetType().Name + ": " : "") + exception); }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsEditor = 7, IPhonePlayer = 8, Android = 11
	}

	public enum SystemLanguage
	{
		Chinese = 6, English = 10, Portuguese = 28, Spanish = 34, ChineseSimplified = 40, ChineseTraditional
	}

	public enum NetworkReachability { NotReachable }

	public static class Application
	{
		static string dataPath;

		/// <summary>The folder that holds the player's data (saves, PlayerPrefs). A start may point it elsewhere before the game wakes.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null) SetDataFolder(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Directory.GetCurrentDirectory(), "GameData"));
				return dataPath;
			}
		}

		public static void SetDataFolder(string folder)
		{
			dataPath = Path.GetFullPath(folder);
			Directory.CreateDirectory(dataPath);
			Directory.CreateDirectory(streamingAssetsPath);
			PlayerPrefs.Reload();
		}

		public static string streamingAssetsPath { get { return Path.Combine(dataPath ?? persistentDataPath, "StreamingAssets"); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
		public static AsyncOperation LoadLevelAsync(string name) { Debug.Log("Application.LoadLevelAsync: " + name); return new AsyncOperation(); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public enum TouchPhase { Began, Ended = 3 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>No screen and no player: no touches, no keys held; the mouse stays in the screen's corner and its first
	/// button is held only while a test holds it (MouseHeld), as a player's drag does.</summary>
	public static class Input
	{
		public static bool MouseHeld { get; set; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool multiTouchEnabled { get; set; }
		public static bool GetMouseButton(int button) { return button == 0 && MouseHeld; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static float GetAxis(string name) { return 0f; }
	}

	/// <summary>PlayerPrefs kept in a file (PlayerPrefs.txt) under the data folder, so values survive a restart.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload() { values = null; }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				var loaded = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) loaded[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
				values = loaded;
				return values;
			}
		}

		public static void Save()
		{
			lock (Values)
				File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}

		static void Set(string key, string value) { lock (Values) Values[key] = value; Save(); }

		static string Get(string key) { lock (Values) return Values.TryGetValue(key, out var v) ? v : null; }

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }

		public static bool HasKey(string key) { return Get(key) != null; }

		public static void DeleteAll() { lock (Values) Values.Clear(); Save(); }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	/// <summary>
	/// TextAssets are read from the text files shipped under the game's Resources folder (path + ".txt");
	/// art (sprites, textures, sounds, materials, fonts) is a blank placeholder; prefabs are not shipped, so they load as null
	/// unless a test has shipped one (Ship).
	/// </summary>
	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		static readonly Dictionary<string, Object> shipped = new Dictionary<string, Object>();

		/// <summary>Ships an asset at a path, as a build holding that prefab would: a test builds the few prefabs its job loads.</summary>
		public static void Ship(string path, Object asset) { shipped[path] = asset; }

		public static Object Load(string path, Type type)
		{
			if (shipped.TryGetValue(path, out var asset) && type.IsInstanceOfType(asset)) return asset;
			var file = Path.Combine(Root, path + ".txt");
			if ((type == typeof(Object) || type == typeof(TextAsset)) && File.Exists(file))
				return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			if (type == typeof(TextAsset))
			{
				Debug.LogWarning("Resources.Load: text asset '" + path + "' is not shipped");
				return null;
			}
			if (IsArt(type)) return Blank(type, path);
			Debug.LogWarning("Resources.Load: prefab '" + path + "' is an engine asset that is not shipped");
			return null;
		}

		static bool IsArt(Type type)
		{
			return typeof(Sprite).IsAssignableFrom(type) || typeof(Texture).IsAssignableFrom(type) || type == typeof(AudioClip) || type == typeof(Material)
				|| type == typeof(Font) || type == typeof(Mesh) || type == typeof(RuntimeAnimatorController);
		}

		static Object Blank(Type type, string path)
		{
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = Path.GetFileName(path);
			return o;
		}

		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

		/// <summary>
		/// A folder of art loads as six blank placeholders, the frames of a walking strip as the game reads them
		/// (front and rear walks index frames 0 to 5); there are no other shipped assets to list.
		/// </summary>
		public static Object[] LoadAll(string path, Type type)
		{
			if (IsArt(type)) return Enumerable.Range(0, 6).Select(i => Blank(type, path)).ToArray();
			var dir = Path.Combine(Root, path);
			if (Directory.Exists(dir) && (type == typeof(TextAsset) || type == typeof(Object)))
				return Directory.GetFiles(dir, "*.txt").Select(f => (Object)new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
			return new Object[0];
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { asset = Load<T>(path) }; }
	}

	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset() : this("") { }

		public TextAsset(string text) { content = text; }

		public string text { get { return content; } }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		internal Texture2D() : this(1, 1) { }

		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Rect rect { get; internal set; } = new Rect(0, 0, 100, 100);
		public Rect textureRect { get { return rect; } }
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }
		public Texture2D texture { get; internal set; }
		public Vector2 pivot { get; internal set; }
		public float pixelsPerUnit { get; internal set; } = 100f;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
	}

	public class Material : Object
	{
		public Material() { }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public void SetColor(string n, Color c) { if (n == "_Color") color = c; }
		public void SetFloat(string n, float v) { }
		public float GetFloat(string n) { return 0f; }
		public void SetTexture(int nameID, Texture t) { mainTexture = t; }
	}

	public class Font : Object { }

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; normals = new Vector3[0]; }
	}

	public class RuntimeAnimatorController : Object { }

	public class AudioClip : Object { }

	public struct LayerMask { }
}

// Stand-in for the Unity engine: Debug (to the console), Application, Screen, Input (no touches),
// PlayerPrefs (kept in a file under the data folder), Resources (TextAssets read from the shipped
// Resources folder, blank art, no prefabs) and the asset types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		/// <summary>Every line the game logs, in order, as well as on the console.</summary>
		public static event Action<LogType, string> LogWritten;

		public static bool isDebugBuild { get { return false; } }

		static void Write(LogType type, object message)
		{
			var text = message == null ? "Null" : message.ToString();
			LogWritten?.Invoke(type, text);
			Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
		}

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		public static void LogException(Exception exception, Object context) { Write(LogType.Exception, (context != null ? context.GetType().Name + ": " : "") + exception); }
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew,
		Hugarian, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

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
		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "Cache"); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		public static string version { get { return "1.0"; } }
		public static string bundleIdentifier { get { return "com.game.tower"; } }
		public static string identifier { get { return bundleIdentifier; } }
		public static string productName { get { return "Tower"; } }
		public static string companyName { get { return ""; } }
		public static string unityVersion { get { return "5.6.0"; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static int loadedLevel { get { return 0; } }
		public static string loadedLevelName { get { return "Main"; } }

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void LoadLevel(int index) { Debug.Log("Application.LoadLevel: " + index); }
		public static void LoadLevel(string name) { Debug.Log("Application.LoadLevel: " + name); }
		public static AsyncOperation LoadLevelAsync(int index) { Debug.Log("Application.LoadLevelAsync: " + index); return new AsyncOperation(); }
		public static AsyncOperation LoadLevelAsync(string name) { Debug.Log("Application.LoadLevelAsync: " + name); return new AsyncOperation(); }
		public static void CaptureScreenshot(string filename) { Debug.Log("Application.CaptureScreenshot: " + filename); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static float dpi { get { return 320f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool fullScreen { get; set; } = true;
		public static void SetResolution(int w, int h, bool full) { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, S = 115, W = 119, Mouse0 = 323, Mouse1 = 324 }

	/// <summary>No screen and no player: no touches, no buttons or keys held.</summary>
	public static class Input
	{
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool multiTouchEnabled { get; set; }
		public static bool touchSupported { get { return true; } }
		public static bool anyKey { get { return false; } }
		public static bool anyKeyDown { get { return false; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetButton(string name) { return false; }
		public static bool GetButtonDown(string name) { return false; }
		public static bool GetButtonUp(string name) { return false; }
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
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }

		public static bool HasKey(string key) { return Get(key) != null; }

		public static void DeleteKey(string key) { lock (Values) Values.Remove(key); Save(); }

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

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		/// <summary>A folder of art loads as one blank placeholder; there are no other shipped assets to list.</summary>
		public static Object[] LoadAll(string path, Type type)
		{
			if (IsArt(type)) return new[] { Blank(type, path) };
			var dir = Path.Combine(Root, path);
			if (Directory.Exists(dir) && (type == typeof(TextAsset) || type == typeof(Object)))
				return Directory.GetFiles(dir, "*.txt").Select(f => (Object)new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
			return new Object[0];
		}

		public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { asset = Load(path) }; }

		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { asset = Load<T>(path) }; }

		public static void UnloadAsset(Object asset) { }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class TextAsset : Object
	{
		readonly string content;

		public TextAsset() : this("") { }

		public TextAsset(string text) { content = text; }

		public string text { get { return content; } }

		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(content); } }

		public override string ToString() { return content; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public enum TextureWrapMode { Repeat, Clamp }

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] pixels = new Color[1];

		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[Math.Max(1, width * height)]; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		internal Texture2D() : this(1, 1) { }

		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply() { }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? pixels[y * width + x] : Color.clear; }
		public byte[] EncodeToPNG() { return new byte[0]; }
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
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

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit }; }
	}

	public class Material : Object
	{
		public Material() { }
		public Material(Material source) { color = source.color; shader = source.shader; }
		public Material(Shader shader) { this.shader = shader; }
		public Color color { get; set; } = Color.white;
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public int renderQueue { get; set; }
		public void SetColor(string n, Color c) { if (n == "_Color") color = c; }
		public Color GetColor(string n) { return color; }
		public void SetFloat(string n, float v) { }
		public float GetFloat(string n) { return 0f; }
		public void SetTexture(string n, Texture t) { mainTexture = t; }
		public void SetTexture(int nameID, Texture t) { mainTexture = t; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Font : Object { }

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Color[] colors { get; set; } = new Color[0];
		public Bounds bounds { get; set; }
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
	}

	public class RuntimeAnimatorController : Object { }

	public class AudioClip : Object
	{
		public float length { get { return 1f; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int GetMask(params string[] names) { return 0; }
		public static int NameToLayer(string name) { return 0; }
	}
}

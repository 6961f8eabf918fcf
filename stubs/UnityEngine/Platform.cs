// Stand-in for the Unity engine's outside services and platform glue: WWW (no network: every request
// ends with an error), ads (never ready), analytics (each event logged with its data) and crash reports (logged only), the Android
// bridge (a phone with nothing else installed), immediate-mode GUI (no screen, so no button is pressed).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(); }
	}

	/// <summary>No network here: the request is done at once with an error and no text.</summary>
	public class WWW
	{
		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Debug.Log("WWW: no network, request to " + url + " fails");
		}

		public string url { get; }
		public bool isDone { get { return true; } }
		public string error { get { return "Cannot resolve destination host"; } }
		public string text { get { return ""; } }
	}

	public enum ConnectionTesterStatus { Error = -2 }

	public static class Network
	{
		public static ConnectionTesterStatus TestConnection() { return ConnectionTesterStatus.Error; }
	}

	/// <summary>A phone with nothing else installed: a call finds nothing and gives null or the type's default.</summary>
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>No screen: no immediate-mode button is ever pressed.</summary>
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	/// <summary>No ads here: none is ever ready, and a show request fails at once.</summary>
	public static class Advertisement
	{
		public static bool isShowing { get { return false; } }
		public static bool IsReady(string placementId) { return false; }
		public static void Show(string placementId, ShowOptions options) { options?.resultCallback?.Invoke(ShowResult.Failed); }
	}
}

namespace UnityEngine.Analytics
{
	public enum Gender { Female = 1 }

	public enum AnalyticsResult { Ok }

	/// <summary>Analytics are logged only.</summary>
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string data = "";
			foreach (KeyValuePair<string, object> item in eventData ?? new Dictionary<string, object>()) data += " " + item.Key + "=" + item.Value;
			Debug.Log("Analytics: " + customEventName + data);
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Debug.Log("Analytics: transaction " + productId);
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult SetUserGender(Gender gender) { return AnalyticsResult.Ok; }

		public static AnalyticsResult SetUserBirthYear(int birthYear) { return AnalyticsResult.Ok; }
	}
}

namespace UnityEngine.CrashLog
{
	/// <summary>Crash reports are logged only.</summary>
	public static class CrashReporting
	{
		public static void Init(string crashReportingProjectId, string version, string appId) { Debug.Log("CrashReporting: on (logged only)"); }
	}
}

// Namespaces that the game's scripts import and use nothing from: one type each, so that the import resolves.
namespace UnityEngine.SceneManagement { public static class SceneManager { } }

namespace UnityEngine.SocialPlatforms { public interface ILocalUser { } }

namespace UnityEngine.Sprites { public static class DataUtility { } }

namespace UnityEngine.Audio { public class AudioMixer : Object { } }

namespace UnityEngine.EventSystems { public class EventSystem : MonoBehaviour { } }

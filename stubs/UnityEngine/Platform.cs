// Stand-in for the Unity engine's outside services and platform glue: WWW (no network, every request
// ends with an error, unless GAME_SERVER names the server to send it to), ads (never ready), analytics
// (each event logged with its data) and crash reports (logged only), the Android
// bridge (a phone with nothing else installed), immediate-mode GUI (no screen, so no button is pressed).
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddField(string fieldName, int i) { fields[fieldName] = i.ToString(); }
	}

	/// <summary>
	/// No network unless the environment variable GAME_SERVER gives the address (http://host:port) that stands for the
	/// game's server: a request is then sent there with its path and query (GET, or POST with the form's fields) and is
	/// done when the answer has come, with its text, and an error only when it failed. Without it the request is done at
	/// once with an error and no text.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server))
			{
				Debug.Log("WWW: no network, request to " + url + " fails");
				error = "Cannot resolve destination host";
				done = true;
				return;
			}
			Send(new Uri(new Uri(server), new Uri(url).PathAndQuery), form);
		}

		async void Send(Uri to, WWWForm form)
		{
			try
			{
				HttpResponseMessage answer = form == null ? await client.GetAsync(to) : await client.PostAsync(to, new FormUrlEncodedContent(form.fields));
				text = await answer.Content.ReadAsStringAsync();
				if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			done = true;
		}

		public string url { get; }
		public bool isDone { get { return done; } }
		public string error { get; private set; }
		public string text { get; private set; } = "";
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

// Stand-in for the native plugin suite's Facebook (SPFacebook and the FB_* types) and Twitter
// (AndroidTwitterManager, TWResult). The player stays signed out: the friend and request lists are
// empty, and every login, request, gift and post fails through the event a working plugin would raise.
using System;
using System.Collections.Generic;
using UnityEngine;

// --- Facebook ---

public class FB_Result
{
	public string Error;
}

public class FB_AppRequestResult
{
	public string Error;
	public List<string> Recipients = new List<string>();
}

public class FB_PostResult
{
	public bool IsSucceeded;
}

public enum FB_AppRequestState { CREATED, Deleted }

/// <summary>The state an unread request has; src/ compares FB_AppRequest.State with it too.</summary>
public static class FB_NotificationState
{
	public const FB_AppRequestState UNREAD = FB_AppRequestState.CREATED;
}

public class FB_Object
{
	public string Id;
}

public class FB_AppRequest
{
	public FB_Object Object;
	public FB_AppRequestState State;
	public string FromId;
	public string FromName;
	public string Data;

	public event Action<FB_Result> OnDeleteRequestFinished;

	/// <summary>Signed out: the request cannot be deleted.</summary>
	public void Delete() { OnDeleteRequestFinished?.Invoke(new FB_Result { Error = SPFacebook.NotLoggedIn }); }
}

public enum FB_ProfileImageSize { square, normal }

public class FB_UserInfo
{
	public string Id;
	public string Name;

	/// <summary>Raised when a picture has loaded; signed out, none ever does.</summary>
	public event Action<FB_UserInfo> OnProfileImageLoaded;

	public Texture2D GetProfileImage(FB_ProfileImageSize size) { return null; }

	public void LoadProfileImage(FB_ProfileImageSize size) { }
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
	internal const string NotLoggedIn = "The user is not logged in to Facebook";

	public static event Action OnInitCompleteAction;
	public static event Action<FB_Result> OnAuthCompleteAction;
	public static event Action<FB_AppRequestResult> OnAppRequestCompleteAction;
	public static event Action<FB_PostResult> OnPostingCompleteAction;
	public static event Action<FB_Result> OnFriendsDataRequestCompleteAction;
	public static event Action<FB_Result> OnAppRequestsLoaded;

	public bool IsLoggedIn { get { return false; } }

	public List<FB_UserInfo> friendsList { get; } = new List<FB_UserInfo>();

	public List<FB_AppRequest> AppRequests { get; } = new List<FB_AppRequest>();

	public void Init() { OnInitCompleteAction?.Invoke(); }

	/// <summary>
	/// Login fails at once: OnAuthCompleteAction is raised with an error before Login returns, so
	/// only handlers attached beforehand see it, whereas a real Facebook login reports later, after
	/// its login dialog.
	/// </summary>
	public void Login() { OnAuthCompleteAction?.Invoke(new FB_Result { Error = "Facebook login is unavailable" }); }

	public void LoadFrientdsInfo(int limit) { OnFriendsDataRequestCompleteAction?.Invoke(new FB_Result { Error = NotLoggedIn }); }

	public void LoadPendingRequests() { OnAppRequestsLoaded?.Invoke(new FB_Result { Error = NotLoggedIn }); }

	public void PostImage(string caption, Texture2D image) { OnPostingCompleteAction?.Invoke(new FB_PostResult { IsSucceeded = false }); }

	public void SendGift(string title, string message, string objectId, string data, string[] to) { RequestFailed(); }

	public void AskGift(string title, string message, string objectId, string data, string[] to) { RequestFailed(); }

	public void AppRequest(string message) { RequestFailed(); }

	static void RequestFailed() { OnAppRequestCompleteAction?.Invoke(new FB_AppRequestResult { Error = NotLoggedIn }); }
}

// --- Twitter ---

public class TWResult
{
	public bool IsSucceeded;
	public string data;
}

public class AndroidTwitterManager : SA_Singleton<AndroidTwitterManager>
{
	const string Unavailable = "Twitter is unavailable";

	public event Action<TWResult> OnTwitterInitedAction;
	public event Action<TWResult> OnAuthCompleteAction;
	public event Action<TWResult> OnPostingCompleteAction;

	static TWResult Failed() { return new TWResult { IsSucceeded = false, data = Unavailable }; }

	public void Init() { OnTwitterInitedAction?.Invoke(Failed()); }

	public void AuthenticateUser() { OnAuthCompleteAction?.Invoke(Failed()); }

	public void Post(string status) { OnPostingCompleteAction?.Invoke(Failed()); }

	public void Post(string status, Texture2D texture) { OnPostingCompleteAction?.Invoke(Failed()); }
}

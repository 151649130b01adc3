// Stand-in for the Facebook SDK (a sign-in service): FB.Init calls back at once, FB.Login signs a
// local stand-in user in, FB.Feed logs the post built from its arguments and calls back with what
// was posted. Nothing leaves the machine.
using System.Collections.Generic;
using UnityEngine;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text { get; private set; }
	public FBResult(string text)
	{
		Text = text;
	}
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		if (onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		IsLoggedIn = true;
		Engine.log("facebook login (" + scope + ")");
		if (callback != null) callback(new FBResult("logged in"));
	}

	public static void Feed(string toUser = "", string link = "", string linkName = "", string linkCaption = "",
		string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "",
		string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null,
		FacebookDelegate callback = null)
	{
		string post = linkName + " - " + linkCaption + " - " + linkDescription + " (" + link + ")";
		Engine.log("facebook post: " + post);
		if (callback != null) callback(new FBResult("posted: " + post));
	}
}

/*
 * Keeps a single instance across scene loads that calls FB.Init on Start and holds the settings
 * for a feed post. post with arguments stores them in the post* fields, then either calls FB.Feed
 * at once or goes through loginAndPost, whose postCallBack calls post again once FB.IsLoggedIn is
 * true.
 */
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
	private static FacebookManager mInst;
	
	public static FacebookManager instance
	{
		get{return mInst;}
	}
	
	public bool enabled;
	
	public string postLink = "http://facebook.com/crumpets";
	public string postLinkName = "Crumpets";
	public string postCaption = "Come and play with me with Crumpets!";
	public string postDescription = "I've just beaten my highscore!";
	public string postPictureURL = "";
	
	void Awake()
	{
		if(mInst == null)
		{
			mInst = this;
		}
		else
		{
			Destroy(gameObject);
		}
		
		DontDestroyOnLoad(this);

		Screen.sleepTimeout = 1000;
	}

	// Use this for initialization
	void Start ()
	{
		FB.Init(SetInit, OnHideUnity);
	}
	
	void SetInit()
	{
		enabled = true;
	}
	
	/// <summary>
	/// Passed to FB.Init in Start; game time stops (timeScale 0) while isGameShown is false and
	/// runs again at 1 when it is true.
	/// </summary>
	void OnHideUnity(bool isGameShown)
	{

		if (!isGameShown)
		{
			Time.timeScale = 0;
		}
		else 
		{
			Time.timeScale = 1;
		}
	}
	
	
	public void fbConnect()
	{
		FB.Login("publish_stream");
	}
	
	public void post(string link, string linkName, string caption, string description, string URL)
	{
		postLink = link; postLinkName = linkName;
		postCaption = caption; postDescription = description; postPictureURL = URL;
		
		if(FB.IsLoggedIn)
		{
			this.post();
		}
		else
		{
			this.loginAndPost();
		}
		
	}
	
	public void post()
	{
		if(FB.IsLoggedIn)
		{
			FB.Feed(
				 toUser: "",
				 link: postLink,
				 linkName: postLinkName,
				 linkCaption: postCaption,
				 linkDescription: postDescription,
				 picture: postPictureURL,
				 mediaSource: "",
				 actionName: "",
				 actionLink: "",
				 reference: "",
				 properties: null,
				 callback: LogCallback
				);
		}
		else
		{
			this.loginAndPost();
		}
	}
	
	public void loginAndPost()
	{
		FB.Login("publish_stream", this.postCallBack);
	}
	
	/// <summary>
	/// When FB.IsLoggedIn is still false nothing happens, so post and loginAndPost do not keep
	/// calling each other.
	/// </summary>
	public void postCallBack(FBResult result)
	{

		
		if(FB.IsLoggedIn)
		{
			this.post();
		}
		else
		{
		}
	}
	
	 void LogCallback(FBResult response)
	{
		Debug.Log(response.Text);
	}
}

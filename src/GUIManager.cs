/*
 * Keeps a single registry of UI prefabs across scene loads and spawns them by name, matched
 * without regard to case. Full UIs are placed in world space under an "Instances" object, while UI
 * elements are parented to the root UI camera and recorded in currentElements. hideUIElement,
 * isUIDisplayed and clearUI find instances in that list by name, which works because each spawned
 * copy is renamed to its prefab's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour {
	public List<GameObject> FullUIs = new List<GameObject>();
	public List<GameObject> UIElements = new List<GameObject>();
	
	public List<UIAtlas> atlasList;
	
	public List<GameObject> currentElements = new List<GameObject>();
	
	float offset = 100;
	
	public UICamera rootCamera;
	
	private static GUIManager mInst;
	public static GUIManager instance
	{
		get{return mInst;}
	}
	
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
	}
	
	// Use this for initialization
	void Start ()
	{
		if(rootCamera == null)
		{
			rootCamera = GetComponentInChildren<UICamera>();
		}
	}
	
	void OnLevelWasLoaded(int world)
	{
	
	}
	
	/// <summary>
	/// offset grows by 100 before each use and wraps at 2200, so copies sit apart along the
	/// diagonal at 200, 300, ... 2100, then 0. A scene object named "Instances" must exist.
	/// </summary>
	private GameObject instantiateGUI(GameObject gui)
	{
		offset+= 100;
		GameObject go = Instantiate(gui, Vector3.one*(offset%2200),Quaternion.identity) as GameObject;
		go.name = gui.name;
		go.transform.parent = GameObject.Find("Instances").transform;
		
		return go;
	}
	
	public GameObject displayFullUI(string id)
	{
		GameObject ui = null;
		GameObject prefab = FullUIs.Find(delegate(GameObject element) { return ( element.name.ToLower() == id.ToLower() ); });
		if(prefab != null)
		{
			ui = instantiateGUI(prefab);
		}
		else
		{
			Debug.LogWarning("UI not found : "+id);
		}
		return ui;
	}
	
	public GameObject displayUIElement(string id)
	{
		GameObject ui = null;
		GameObject prefab = UIElements.Find(delegate(GameObject element) { return ( element != null && element.name.ToLower() == id.ToLower() ); });
		if(prefab != null)
		{
			ui = Instantiate(prefab) as GameObject;
			ui.name = prefab.name;
			// The anchor is pointed at the root camera, the same camera the element is parented
			// under.
			if(ui.GetComponentInChildren<UIAnchor>()!=null)
			{
				ui.GetComponentInChildren<UIAnchor>().uiCamera = rootCamera.GetComponent<Camera>();			
			}
			ui.transform.parent = rootCamera.transform;
			ui.transform.localPosition = Vector3.zero;
			// Elements whose names contain "Dialog" or "Disconnected" go to local z -10 instead of
			// 0.
			if(prefab.name.Contains("Dialog") || prefab.name.Contains("Disconnected"))
			{
				ui.transform.localPosition = new Vector3(0,0,-10);
			}
			ui.transform.localScale = Vector3.one;
			currentElements.Add(ui);
		}
		else
		{
			Debug.LogWarning("UI element not found : "+id);
		}
		return ui;
	}
	
	public void hideUIElement(string id)
	{
		GameObject ui = currentElements.Find(delegate(GameObject element) { return ( element.name.ToLower() == id.ToLower() ); });
		if(ui != null)
		{
			currentElements.Remove(ui);
			Destroy(ui);
		}
		else
		{
			Debug.LogWarning("UI element not found : "+id);
		}
	}
	
	public bool isUIDisplayed(string id)
	{
		GameObject ui = currentElements.Find(delegate(GameObject element) { return ( element.name.ToLower() == id.ToLower() ); });
		return (ui != null);
	}
	
	public void clearUI()
	{
		// Names are copied first because hideUIElement removes entries from currentElements, and
		// changing a list inside its own foreach throws.
		List<string> names = new List<string>();
		foreach(GameObject go in currentElements)
		{
			names.Add(go.name);
		}
		
		foreach(string name in names)
		{
			hideUIElement(name);
		}
	}
	
	public string getIconString(string iconId)
	{
		
		// Returns the first atlas match for "icon" plus the id in lower case, so "Star" gives
		// "iconstar"; with no match it returns "gameicon".
		string spriteName = ("icon"+iconId).ToLower();
		foreach(UIAtlas atlas in atlasList)
		{
			if(atlas.GetSprite(spriteName)!=null)
			{
				return spriteName;	
			}
		}
		return "gameicon";
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

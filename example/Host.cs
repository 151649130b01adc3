using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Loads "Splash", then runs the player's commands: wait S, click NAME, hold NAME S, drag A B,
/// key KEY [S] and look [NAME]; NAME#n picks the n-th object of that name.
/// </summary>
public class Host
{
	public Host(TextWriter output, string prefsPath)
	{
		Engine.reset();
		Engine.output = output;
		PlayerPrefs.path = prefsPath;
		LayerMask.register("Player1Object", 8);
		LayerMask.register("BackgroundP2", 9);
		Scenes.register();
		Engine.loadLevel("Splash");
	}

	public void run(TextReader input)
	{
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null)
			execute(line);
	}

	public void execute(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		switch (words[0])
		{
			case "wait":
				wait(seconds(words, 1, 1f));
				break;
			case "click":
				tap(words, 0f);
				break;
			case "hold":
				tap(words, seconds(words, 2, 1f));
				break;
			case "drag":
				drag(words);
				break;
			case "key":
				key(words);
				break;
			case "look":
				look(words.Length > 1 ? find(words[1], false) : null, words.Length > 1);
				break;
			default:
				Engine.log("unknown command: " + line);
				break;
		}
	}

	static float seconds(string[] words, int index, float otherwise)
	{
		return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : otherwise;
	}

	public void wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.frameTime));
		for (int i = 0; i < frames && !Engine.quit; i++) Engine.frame();
	}

	/// <summary>
	/// The active object of that name, or its n-th with NAME#n; with tappable, only one whose
	/// collider is enabled.
	/// </summary>
	public static GameObject find(string name, bool tappable)
	{
		int n = 1;
		int hash = name.LastIndexOf('#');
		if (hash > 0)
		{
			n = int.Parse(name.Substring(hash + 1));
			name = name.Substring(0, hash);
		}
		foreach (GameObject go in active())
			if (go.name == name && (!tappable || canTap(go)) && --n == 0) return go;
		return null;
	}

	static IEnumerable<GameObject> active()
	{
		foreach (Object o in Object.FindObjectsOfType(typeof(Transform)))
			yield return ((Transform)o).gameObject;
	}

	static bool canTap(GameObject go)
	{
		Collider collider = go.GetComponent<Collider>();
		return collider != null && collider.enabled;
	}

	/// <summary>
	/// Presses, holds for the given time, releases and clicks, as NGUI sends them.
	/// </summary>
	void tap(string[] words, float held)
	{
		GameObject go = words.Length > 1 ? find(words[1], true) : null;
		if (go == null)
		{
			Engine.log("nothing to tap named " + (words.Length > 1 ? words[1] : ""));
			return;
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		wait(Math.Max(held, Engine.frameTime));
		if (go == null) return;
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		wait(Engine.frameTime);
	}

	/// <summary>
	/// Holds the mouse on A's screen point, moves it to B's and lets go.
	/// </summary>
	void drag(string[] words)
	{
		GameObject from = words.Length > 2 ? find(words[1], false) : null;
		GameObject to = words.Length > 2 ? find(words[2], false) : null;
		if (from == null || to == null)
		{
			Engine.log("drag needs two objects on screen");
			return;
		}
		Vector3 start = screenPoint(from), end = screenPoint(to);
		Input.mouse(true, start);
		wait(2 * Engine.frameTime);
		Input.mouse(true, end);
		wait(2 * Engine.frameTime);
		Input.mouse(false, end);
		wait(Engine.frameTime);
	}

	public static Vector3 screenPoint(GameObject go)
	{
		foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
		{
			Camera camera = (Camera)o;
			if (camera.enabled && (camera.cullingMask & (1 << go.layer)) != 0) return camera.WorldToScreenPoint(go.transform.position);
		}
		return Vector3.zero;
	}

	void key(string[] words)
	{
		KeyCode code;
		if (words.Length < 2 || !Enum.TryParse(words[1], out code))
		{
			Engine.log("unknown key");
			return;
		}
		Input.press(code);
		wait(seconds(words, 2, Engine.frameTime));
		Input.release(code);
	}

	/// <summary>
	/// Prints the active labels, sprites and textures (with their colour when not plain white;
	/// a renderer only when it faces the camera) and the objects that can be tapped with their
	/// screen point, of the whole screen or below one object.
	/// </summary>
	public void look(GameObject root, bool named)
	{
		if (named && root == null)
		{
			Engine.log("nothing on screen of that name");
			return;
		}
		foreach (GameObject go in active())
		{
			if (root != null && !below(go.transform, root.transform)) continue;
			foreach (UIWidget widget in go.GetComponents<UIWidget>())
			{
				if (!widget.enabled || (widget is UISprite && ((UISprite)widget).fillAmount <= 0)) continue;
				string shade = widget.color == Color.white ? "" : " " + widget.color;
				if (widget is UILabel) Engine.log("label " + go.name + ": " + ((UILabel)widget).text + shade);
				else if (widget is UISprite) Engine.log("sprite " + go.name + ": " + ((UISprite)widget).spriteName + shade);
				else if (widget is UITexture) Engine.log("texture " + go.name + ": " + textureName(((UITexture)widget).mainTexture) + shade);
			}
			if (go.renderer != null && go.renderer.enabled && go.renderer.material.mainTexture != null && go.transform.forward.z > 0)
				Engine.log("texture " + go.name + ": " + go.renderer.material.mainTexture.name);
			if (canTap(go)) Engine.log("tap " + go.name + " at " + (Vector2)screenPoint(go));
		}
	}

	static string textureName(Texture texture) { return texture == null ? "(none)" : texture.name; }

	static bool below(Transform t, Transform root)
	{
		for (; t != null; t = t.parent)
			if (t == root) return true;
		return false;
	}
}

// Stand-in for the Unity engine's components and services that the scripts call: camera, renderer,
// colliders and raycasts, rigidbody, audio (logged, no sound device), assets, Resources,
// PlayerPrefs (a file the host names), Application, Screen, Input and Handheld (movies logged, no
// video player).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// An orthographic camera looking down its forward axis; rect is the normalized viewport.
	/// </summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// A new camera starts orthographic here, while a new Unity camera starts in perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		/// <summary>
		/// Only the orthographic projection is computed, whatever orthographic holds; Unity also
		/// projects perspective cameras.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			Rect pixels = pixelRect;
			float halfWidth = orthographicSize * pixels.width / pixels.height;
			return new Vector3(pixels.x + (local.x / halfWidth + 1) * 0.5f * pixels.width,
				pixels.y + (local.y / orthographicSize + 1) * 0.5f * pixels.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			Rect pixels = pixelRect;
			float halfWidth = orthographicSize * pixels.width / pixels.height;
			Vector3 local = new Vector3(((screen.x - pixels.x) / pixels.width * 2 - 1) * halfWidth,
				((screen.y - pixels.y) / pixels.height * 2 - 1) * orthographicSize, 0);
			return new Ray(transform.position + transform.rotation * local, transform.forward);
		}
	}

	public class Material
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset = new Vector2(0, 0);
		public Vector2 mainTextureScale = new Vector2(1, 1);
		internal Material copy() { return (Material)MemberwiseClone(); }
	}

	/// <summary>
	/// Like Unity's, material gives this renderer its own copy of the material it was given.
	/// </summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		Material mMaterial;
		[NonSerialized] bool ownsMaterial;

		public Material material
		{
			get
			{
				if (!ownsMaterial) mMaterial = mMaterial == null ? new Material() : mMaterial.copy();
				ownsMaterial = true;
				return mMaterial;
			}
			set { mMaterial = value; ownsMaterial = true; }
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// Distance along the ray to this box, taken in the box's own space, or -1.
		/// </summary>
		internal float hit(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
			float[] mins = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
			float[] maxs = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) return -1;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0) return -1;
			return Math.Max(near, 0);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public class Collision { }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>
		/// The nearest enabled box collider of an active object on one of the mask's layers.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					// Only box colliders can be hit here; Unity's Raycast tests every collider
					// type.
					BoxCollider box = c as BoxCollider;
					if (box == null || !box.enabled) continue;
					float d = box.hit(ray);
					if (d >= 0 && d <= best)
					{
						best = d;
						hitInfo.collider = box;
					}
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>
	/// Falls under Physics.gravity while useGravity is on.
	/// </summary>
	public class Rigidbody : MonoBehaviour
	{
		public bool useGravity = true;
		public Vector3 velocity;

		void Update()
		{
			// With useGravity off this stub stops moving the body at all, while Unity still moves
			// a non-kinematic body by its velocity without gravity.
			if (!useGravity) return;
			velocity += Physics.gravity * Time.deltaTime;
			transform.position += velocity * Time.deltaTime;
		}
	}

	public static class LayerMask
	{
		internal static Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};

		public static int NameToLayer(string layerName)
		{
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}

		public static void register(string layerName, int layer) { layers[layerName] = layer; }
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public TextAsset(string name, string text)
		{
			this.name = name;
			this.text = text;
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>
	/// Logs what it plays and counts as playing for the clip's length; there is no sound device.
	/// </summary>
	public class AudioSource : MonoBehaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		[NonSerialized] float playingUntil = -1;

		void Awake()
		{
			if (playOnAwake && clip != null) Play();
		}

		public void Play()
		{
			if (clip == null) return;
			Engine.log("sound " + clip.name + " (volume " + volume.ToString("0.00", CultureInfo.InvariantCulture) + ")");
			playingUntil = loop ? float.PositiveInfinity : Time.time + clip.length / Math.Max(pitch, 0.01f);
		}

		public void Stop() { playingUntil = -1; }
		public bool isPlaying { get { return Time.time < playingUntil; } }
	}

	public class GUIStyle { }

	/// <summary>
	/// Loads from the Resources folder beside the program: a .txt file gives a TextAsset, an image a
	/// blank Texture2D of that name.
	/// </summary>
	public static class Resources
	{
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
			{
				string name = Path.GetFileNameWithoutExtension(file);
				if (file.EndsWith(".txt")) asset = new TextAsset(name, File.ReadAllText(file));
				else asset = new Texture2D(0, 0) { name = name };
				loaded[path] = asset;
				return asset;
			}
			return null;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(loaded))
				if (pair.Value == (object)assetToUnload) loaded.Remove(pair.Key);
		}
	}

	/// <summary>
	/// Saved in a file of key and value lines whose path the host sets, written at each change.
	/// </summary>
	public static class PlayerPrefs
	{
		static string mPath;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static string path
		{
			get { return mPath; }
			set
			{
				mPath = value;
				values.Clear();
				if (File.Exists(value))
					foreach (string line in File.ReadAllLines(value))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static void Save()
		{
			if (mPath == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(mPath, lines);
		}
	}

	/// <summary>
	/// Only five languages are named, so any other culture reads as Unknown, where Unity names many
	/// more.
	/// </summary>
	public enum SystemLanguage { English, French, German, Spanish, Italian, Unknown }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// The machine's culture, as Unity reads the system's language.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				while (!culture.IsNeutralCulture && culture.Parent != culture && culture.Parent != CultureInfo.InvariantCulture) culture = culture.Parent;
				SystemLanguage language;
				return Enum.TryParse(culture.EnglishName, out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel(string name) { Engine.queueLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.queueLevel(name); }

		public static void Quit()
		{
			Engine.log("quit");
			Engine.quit = true;
		}

		/// <summary>
		/// Only logs the link; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.log("open link " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 unless the host assigns them, where Unity reports the real screen
		/// size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static int sleepTimeout;
	}

	public enum KeyCode { Escape = 27, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// What the player does this frame, set by the host through press, release, the mouse and touch.
	/// </summary>
	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		static bool mouseHeld;
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		/// <summary>
		/// Only button 0 can read as held here; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

		public static void press(KeyCode key)
		{
			if (held.Add(key)) down.Add(key);
		}

		public static void release(KeyCode key) { held.Remove(key); }

		public static void mouse(bool pressed, Vector3 position)
		{
			mouseHeld = pressed;
			mousePosition = position;
		}

		public static void touch(params Touch[] current) { touches = current; }

		internal static void endFrame() { down.Clear(); }

		internal static void reset()
		{
			held.Clear();
			down.Clear();
			mouseHeld = false;
			touches = new Touch[0];
		}
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			// Ignores the colour and both modes and always returns true; Unity plays the movie.
			Engine.log("movie " + path);
			return true;
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

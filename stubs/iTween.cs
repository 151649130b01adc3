// Stand-in for iTween, the tweening library the scripts call: MoveTo, RotateTo, ScaleTo,
// ShakePosition and AudioTo with the Hashtable keys the scripts pass (case-insensitive), their
// easings, delay, islocal, ignoretimescale, onupdate and oncomplete sent as messages.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInOutQuart, easeOutBounce, easeInOutBack, easeOutElastic }

	enum Kind { move, rotate, scale, shake, audio }

	Kind kind;
	Hashtable args;
	string tweenName;
	float time = 1f, delay, elapsed;
	bool isLocal, ignoreTimeScale, running;
	/// <summary>
	/// A tween without an easetype key uses easeOutQuad here, while iTween's own default is
	/// easeOutExpo.
	/// </summary>
	EaseType ease = EaseType.easeOutQuad;
	Vector3 from, to;
	AudioSource source;

	public static void MoveTo(GameObject target, Hashtable args) { launch(target, Kind.move, args); }
	public static void RotateTo(GameObject target, Hashtable args) { launch(target, Kind.rotate, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { launch(target, Kind.scale, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { launch(target, Kind.shake, args); }
	public static void AudioTo(GameObject target, Hashtable args) { launch(target, Kind.audio, args); }

	static void launch(GameObject target, Kind kind, Hashtable given)
	{
		Hashtable args = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry entry in given) args[entry.Key] = entry.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.tweenName = args["name"] as string;
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		// Only an EaseType value is accepted. iTween also takes the ease as a string name, which
		// makes this unboxing cast throw InvalidCastException.
		if (args.Contains("easetype")) tween.ease = (EaseType)args["easetype"];
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		tween.ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		if (tween.delay <= 0) tween.begin();
	}

	/// <summary>
	/// Stops the tweens of the same kind already running on the object, then takes the start
	/// values as they are now.
	/// </summary>
	void begin()
	{
		running = true;
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.kind == kind && other.running) Destroy(other.stopped());
		switch (kind)
		{
			case Kind.move:
				from = isLocal ? transform.localPosition : transform.position;
				// Only the position key is read. iTween's MoveTo also takes x, y, z, path and
				// speed, which this stub ignores.
				to = (Vector3)args["position"];
				break;
			case Kind.rotate:
				from = isLocal ? transform.localEulerAngles : transform.eulerAngles;
				to = (Vector3)args["rotation"];
				break;
			case Kind.scale:
				from = transform.localScale;
				to = (Vector3)args["scale"];
				break;
			case Kind.shake:
				from = isLocal ? transform.localPosition : transform.position;
				to = (Vector3)args["amount"];
				break;
			case Kind.audio:
				source = args["audiosource"] as AudioSource ?? GetComponent<AudioSource>();
				from = new Vector3(source.volume, source.pitch, 0);
				to = new Vector3(args.Contains("volume") ? Convert.ToSingle(args["volume"]) : source.volume,
					args.Contains("pitch") ? Convert.ToSingle(args["pitch"]) : source.pitch, 0);
				break;
		}
	}

	iTween stopped()
	{
		running = false;
		enabled = false;
		return this;
	}

	void Update()
	{
		float delta = ignoreTimeScale ? Engine.frameTime : Time.deltaTime;
		if (!running)
		{
			delay -= delta;
			if (delay <= 0) begin();
			return;
		}
		elapsed += delta;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
		apply(t);
		callback("onupdate");
		if (t >= 1f)
		{
			stopped();
			Destroy(this);
			callback("oncomplete");
		}
	}

	void apply(float t)
	{
		float e = eased(t);
		switch (kind)
		{
			case Kind.move:
				set(from + (to - from) * e);
				break;
			case Kind.rotate:
				Vector3 angles = new Vector3(Mathf.Lerp(from.x, closest(from.x, to.x), e), Mathf.Lerp(from.y, closest(from.y, to.y), e), Mathf.Lerp(from.z, closest(from.z, to.z), e));
				if (isLocal) transform.localEulerAngles = angles;
				else transform.eulerAngles = angles;
				break;
			case Kind.scale:
				transform.localScale = from + (to - from) * e;
				break;
			case Kind.shake:
				float left = 1f - t;
				set(t >= 1f ? from : from + new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), to.z * UnityEngine.Random.Range(-1f, 1f)) * left);
				break;
			case Kind.audio:
				source.volume = Mathf.Lerp(from.x, to.x, e);
				source.pitch = Mathf.Lerp(from.y, to.y, e);
				break;
		}
	}

	void set(Vector3 position)
	{
		if (isLocal) transform.localPosition = position;
		else transform.position = position;
	}

	static float closest(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return from + d;
	}

	void callback(string key)
	{
		string method = args[key] as string;
		if (method == null) return;
		GameObject target = args[key + "target"] as GameObject ?? gameObject;
		// Sends no argument, since the oncompleteparams and onupdateparams keys are never read.
		// iTween passes those values along with the message.
		target.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
	}

	float eased(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case EaseType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (float)Math.Pow(t - 1f, 4);
			case EaseType.easeOutBounce: return bounce(t);
			case EaseType.easeInOutBack:
				const float s = 1.70158f * 1.525f;
				if (t < 0.5f) return 2f * t * t * ((s + 1f) * 2f * t - s);
				float u = 2f * t - 2f;
				return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
			case EaseType.easeOutElastic:
				if (t <= 0f || t >= 1f) return t;
				return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075f) * (2 * Math.PI) / 0.3f) + 1);
			default: return t;
		}
	}

	static float bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween.stopped());
	}

	public static void StopByName(string name)
	{
		foreach (iTween tween in FindObjectsOfType(typeof(iTween)))
			if (tween.tweenName == name) Destroy(tween.stopped());
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
			if (tween.tweenName == name) Destroy(tween.stopped());
	}
}

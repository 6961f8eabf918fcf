// Stand-in for LeanTween (LeanTween, LeanTweenType, LTDescr): tweens of position, scale, rotation,
// alpha, colour, canvas alpha and plain values, run on the engine stand-in's frames by a hidden
// runner object. Every ease is linear except punch and shake, which end back at the start value.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType
{
	linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeOutSine,
	easeInOutSine, easeInCirc, easeOutCirc, easeInBack, easeOutBack, easeInElastic, easeOutElastic, punch, easeShake
}

/// <summary>One tween: what it changes, its timing, loops and callbacks. The setters chain.</summary>
public class LTDescr
{
	enum Loop { Once, Clamp, PingPong }

	// Frame times add up with float error: within this the delay or the time counts as reached.
	const float Epsilon = 1e-5f;

	static int nextId = 1;

	internal GameObject target;
	internal float time, delay, passed;
	internal Func<Vector4> getter;
	internal Action<Vector4> setter;
	internal Vector4 from, to;
	internal bool fromSet, started, paused, done, backwards;
	internal LeanTweenType ease = LeanTweenType.linear;
	Loop loopType = Loop.Once;
	internal int loopCount;
	internal Action onComplete, onStart;
	internal Action<float> onUpdateFloat;
	internal Action<Color> onUpdateColor;

	public int id { get; } = nextId++;

	public int uniqueId { get { return id; } }

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }

	public LTDescr setFrom(float from) { return setFrom(new Vector4(from, from, from, from)); }

	public LTDescr setFrom(Vector3 from) { return setFrom(new Vector4(from.x, from.y, from.z, 0)); }

	LTDescr setFrom(Vector4 value) { from = value; fromSet = true; return this; }

	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

	public LTDescr setOnStart(Action onStart) { this.onStart = onStart; return this; }

	public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }

	public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }

	/// <summary>Runs to the end and back, forever.</summary>
	public LTDescr setLoopPingPong() { loopType = Loop.PingPong; loopCount = 0; return this; }

	/// <summary>Restarts from the start at each end, forever.</summary>
	public LTDescr setLoopClamp() { loopType = Loop.Clamp; loopCount = 0; return this; }

	/// <summary>Runs count times in all (0: forever).</summary>
	public LTDescr setLoopCount(int count) { loopType = Loop.Clamp; loopCount = count; return this; }

	/// <summary>Nothing is drawn, so the heading along a path is not kept.</summary>
	public LTDescr setOrientToPath(bool doesOrient) { return this; }

	/// <summary>Advances by dt; true when it has ended (onComplete is then due).</summary>
	internal bool Advance(float dt)
	{
		if (!started)
		{
			if (delay > dt + Epsilon) { delay -= dt; return false; }
			dt = Mathf.Max(0f, dt - delay);
			delay = 0f;
			started = true;
			onStart?.Invoke();
			if (!fromSet) from = getter();
		}
		passed += dt;
		float ratio = passed >= time - Epsilon ? 1f : passed / time;
		Apply(backwards ? 1f - ratio : ratio);
		if (ratio < 1f) return false;
		if (loopType == Loop.Once || loopCount == 1) return true;
		if (loopCount > 1) loopCount--;
		passed = 0f;
		if (loopType == Loop.PingPong) backwards = !backwards;
		return false;
	}

	void Apply(float ratio)
	{
		Vector4 value;
		// Punch and shake here are a single sine arc out to from plus to and back, whereas
		// LeanTween's punch and shake curves swing to and fro several times before settling.
		if (ease == LeanTweenType.punch || ease == LeanTweenType.easeShake)
			value = Lerp(from, Add(from, to), Mathf.Sin(ratio * Mathf.PI));
		else
			value = Lerp(from, to, ratio);
		setter(value);
		onUpdateFloat?.Invoke(value.x);
		onUpdateColor?.Invoke(new Color(value.x, value.y, value.z, value.w));
	}

	static Vector4 Add(Vector4 a, Vector4 b) { return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w); }

	static Vector4 Lerp(Vector4 a, Vector4 b, float t)
	{
		return new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
	}
}

/// <summary>The hidden object whose Update advances the tweens each frame.</summary>
public class LeanTweenRunner : MonoBehaviour
{
	void Update() { LeanTween.Update(Time.deltaTime); }

	void OnDestroy() { LeanTween.Clear(); }
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static LeanTweenRunner runner;

	/// <summary>
	/// The limit is ignored here and any number of tweens can run at once, unlike LeanTween, which
	/// holds at most that many and logs an error when they are used up.
	/// </summary>
	public static void init(int maxSimultaneousTweens) { }

	internal static void Clear() { tweens.Clear(); }

	/// <summary>One frame. A tween whose object is gone is dropped; one that throws is logged and dropped,
	/// and the others go on.</summary>
	internal static void Update(float dt)
	{
		foreach (var t in tweens.ToArray())
		{
			if (t.done || t.paused) continue;
			if (!ReferenceEquals(t.target, null) && t.target == null) { Remove(t); continue; }
			try
			{
				if (!t.Advance(dt)) continue;
				Remove(t);
				t.onComplete?.Invoke();
			}
			catch (Exception e)
			{
				Remove(t);
				Debug.LogException(e);
			}
		}
	}

	static void Remove(LTDescr t)
	{
		t.done = true;
		tweens.Remove(t);
	}

	static LTDescr Push(GameObject target, float time, Vector4 to, Func<Vector4> getter, Action<Vector4> setter)
	{
		if (runner == null)
		{
			var go = new GameObject("~LeanTween");
			go.hideFlags = HideFlags.HideAndDontSave;
			runner = go.AddComponent<LeanTweenRunner>();
		}
		var d = new LTDescr { target = target, time = time, to = to, getter = getter, setter = setter };
		tweens.Add(d);
		return d;
	}

	static Vector4 V(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0); }

	static Vector3 V3(Vector4 v) { return new Vector3(v.x, v.y, v.z); }

	static Vector4 F(float f) { return new Vector4(f, 0, 0, 0); }

	static Vector4 C(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }

	static Color C(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }

	static LTDescr Vector(GameObject go, Vector3 to, float time, Func<Vector3> get, Action<Vector3> set)
	{
		return Push(go, time, V(to), () => V(get()), v => set(V3(v)));
	}

	static LTDescr Float(GameObject go, float to, float time, Func<float> get, Action<float> set)
	{
		return Push(go, time, F(to), () => F(get()), v => set(v.x));
	}

	// --- position ---

	public static LTDescr move(GameObject go, Vector3 to, float time) { var t = go.transform; return Vector(go, to, time, () => t.position, v => t.position = v); }

	public static LTDescr move(RectTransform rt, Vector3 to, float time) { return Vector(rt.gameObject, to, time, () => rt.anchoredPosition3D, v => rt.anchoredPosition3D = v); }

	/// <summary>Towards where the other transform is at each frame, world space.</summary>
	public static LTDescr move(GameObject go, Transform to, float time)
	{
		var t = go.transform;
		var start = Vector3.zero;
		return Push(go, time, F(1f), () => { start = t.position; return F(0f); }, v => t.position = Vector3.LerpUnclamped(start, to.position, v.x));
	}

	/// <summary>Along a cubic Bezier curve through the four points (start, two controls, end), world space.</summary>
	public static LTDescr move(GameObject go, Vector3[] path, float time)
	{
		var t = go.transform;
		// Only the first four points are used here, as one curve, whereas LeanTween takes longer
		// paths, four points per segment, as joined curves.
		return Push(go, time, F(1f), () => F(0f), v =>
		{
			float r = v.x, s = 1f - r;
			t.position = path[0] * (s * s * s) + path[1] * (3f * s * s * r) + path[2] * (3f * s * r * r) + path[3] * (r * r * r);
		});
	}

	public static LTDescr moveX(GameObject go, float to, float time) { var t = go.transform; return Float(go, to, time, () => t.position.x, x => { var p = t.position; p.x = x; t.position = p; }); }

	public static LTDescr moveY(GameObject go, float to, float time) { var t = go.transform; return Float(go, to, time, () => t.position.y, y => { var p = t.position; p.y = y; t.position = p; }); }

	public static LTDescr moveX(RectTransform rt, float to, float time) { return Float(rt.gameObject, to, time, () => rt.anchoredPosition3D.x, x => { var p = rt.anchoredPosition3D; p.x = x; rt.anchoredPosition3D = p; }); }

	public static LTDescr moveY(RectTransform rt, float to, float time) { return Float(rt.gameObject, to, time, () => rt.anchoredPosition3D.y, y => { var p = rt.anchoredPosition3D; p.y = y; rt.anchoredPosition3D = p; }); }

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { var t = go.transform; return Vector(go, to, time, () => t.localPosition, v => t.localPosition = v); }

	public static LTDescr moveLocalX(GameObject go, float to, float time) { var t = go.transform; return Float(go, to, time, () => t.localPosition.x, x => { var p = t.localPosition; p.x = x; t.localPosition = p; }); }

	public static LTDescr moveLocalY(GameObject go, float to, float time) { var t = go.transform; return Float(go, to, time, () => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }); }

	// --- scale and rotation ---

	public static LTDescr scale(GameObject go, Vector3 to, float time) { var t = go.transform; return Vector(go, to, time, () => t.localScale, v => t.localScale = v); }

	public static LTDescr scale(RectTransform rt, Vector3 to, float time) { return scale(rt.gameObject, to, time); }

	public static LTDescr scaleX(GameObject go, float to, float time) { var t = go.transform; return Float(go, to, time, () => t.localScale.x, x => { var s = t.localScale; s.x = x; t.localScale = s; }); }

	public static LTDescr rotate(GameObject go, Vector3 to, float time) { var t = go.transform; return Vector(go, to, time, () => t.eulerAngles, v => t.eulerAngles = v); }

	/// <summary>Turns by the given angle about z, from the rotation the tween starts at.</summary>
	public static LTDescr rotate(RectTransform rt, float by, float time)
	{
		var start = Quaternion.identity;
		return Push(rt.gameObject, time, F(by), () => { start = rt.localRotation; return F(0f); }, v => rt.localRotation = start * Quaternion.Euler(0f, 0f, v.x));
	}

	public static LTDescr rotateY(GameObject go, float to, float time) { var t = go.transform; return Float(go, to, time, () => t.eulerAngles.y, y => { var e = t.eulerAngles; e.y = y; t.eulerAngles = e; }); }

	public static LTDescr rotateZ(GameObject go, float to, float time) { var t = go.transform; return Float(go, to, time, () => t.eulerAngles.z, z => { var e = t.eulerAngles; e.z = z; t.eulerAngles = e; }); }

	// --- colour and alpha: sprite renderers and UI graphics on the object and its children ---

	static Color GetColor(GameObject go)
	{
		var sr = go.GetComponentInChildren<SpriteRenderer>(true);
		if (sr != null) return sr.color;
		var g = go.GetComponentInChildren<Graphic>(true);
		return g != null ? g.color : Color.white;
	}

	static void SetColor(GameObject go, Func<Color, Color> change)
	{
		foreach (var sr in go.GetComponentsInChildren<SpriteRenderer>(true)) sr.color = change(sr.color);
		foreach (var g in go.GetComponentsInChildren<Graphic>(true)) g.color = change(g.color);
	}

	public static LTDescr alpha(GameObject go, float to, float time) { return Float(go, to, time, () => GetColor(go).a, a => SetColor(go, c => new Color(c.r, c.g, c.b, a))); }

	public static LTDescr alpha(RectTransform rt, float to, float time) { return alpha(rt.gameObject, to, time); }

	public static LTDescr color(GameObject go, Color to, float time) { return Push(go, time, C(to), () => C(GetColor(go)), v => SetColor(go, c => C(v))); }

	public static LTDescr color(RectTransform rt, Color to, float time) { return color(rt.gameObject, to, time); }

	public static LTDescr alphaCanvas(CanvasGroup group, float to, float time) { return Float(group.gameObject, to, time, () => group.alpha, a => group.alpha = a); }

	/// <summary>The colour of the UI Text on the object.</summary>
	public static LTDescr textColor(RectTransform rt, Color to, float time)
	{
		var text = rt.GetComponent<Text>();
		return Push(rt.gameObject, time, C(to), () => C(text.color), v => text.color = C(v));
	}

	public static LTDescr textAlpha(RectTransform rt, float to, float time)
	{
		var text = rt.GetComponent<Text>();
		return Float(rt.gameObject, to, time, () => text.color.a, a => { var c = text.color; c.a = a; text.color = c; });
	}

	public static LTDescr alphaText(RectTransform rt, float to, float time) { return textAlpha(rt, to, time); }

	// --- plain values and calls ---

	public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time)
	{
		return Push(go, time, F(to), () => F(from), v => callOnUpdate(v.x));
	}

	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Push(null, 0f, F(0f), () => F(0f), v => { }).setDelay(delayTime).setOnComplete(callback);
	}

	// --- control ---

	static LTDescr Find(int id) { return tweens.Find(t => t.id == id); }

	public static void cancel(GameObject go) { foreach (var t in tweens.ToArray()) if (go is object && ReferenceEquals(t.target, go)) Remove(t); }

	public static void cancel(int id) { var t = Find(id); if (t != null) Remove(t); }

	public static bool isTweening(GameObject go) { return go != null && tweens.Exists(t => ReferenceEquals(t.target, go)); }

	public static bool isTweening(int id) { return Find(id) != null; }

	public static void pause(int id) { var t = Find(id); if (t != null) t.paused = true; }

	public static void resume(int id) { var t = Find(id); if (t != null) t.paused = false; }
}

// Stand-in for the Unity engine: renderers, camera, canvas, particles, animation and audio
// components. They hold the values the game sets and reads; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public Material material { get; set; } = new Material();
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		public new Bounds bounds { get { return sprite != null ? new Bounds(transform.position, Vector3.Scale(sprite.bounds.size, transform.lossyScale)) : new Bounds(transform.position, Vector3.zero); } }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public int fontSize { get; set; }
		public float characterSize { get; set; } = 1f;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (var go in EngineLoop.AllObjects())
					if (go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c) return c;
				return null;
			}
		}

		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; } = true;
		public float fieldOfView { get; set; } = 60f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public float depth { get; set; }
		public Color backgroundColor { get; set; }
		public int cullingMask { get; set; } = -1;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		/// <summary>An orthographic camera looking down +z: the screen spans 2*orthographicSize world units in height.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = Screen.height / (2f * orthographicSize);
			var c = transform.position;
			return new Vector3((p.x - c.x) * unit + Screen.width / 2f, (p.y - c.y) * unit + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = Screen.height / (2f * orthographicSize);
			var c = transform.position;
			return new Vector3((p.x - Screen.width / 2f) / unit + c.x, (p.y - Screen.height / 2f) / unit + c.y, p.z + c.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p) { var s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }

		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public class Collider : Component { }

	public class Collider2D : Component { }

	public struct RaycastHit
	{
		public Transform transform { get; set; }
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>No physics world: rays hit nothing.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { hit = default(RaycastHit); return false; }
		public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return new RaycastHit[0]; }
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public bool overrideSorting { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public Camera worldCamera { get; set; }
		public RenderMode renderMode { get; set; }
		public float scaleFactor { get; set; } = 1f;
		public float planeDistance { get; set; } = 100f;
		public bool pixelPerfect { get; set; }
		public Canvas rootCanvas { get { var c = this; for (var t = transform.parent; t != null; t = t.parent) if (t.GetComponent<Canvas>() is Canvas p) c = p; return c; } }
		public static void ForceUpdateCanvases() { }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}

	public class CanvasRenderer : Component
	{
		Color color = Color.white;
		public void SetColor(Color c) { color = c; }
		public Color GetColor() { return color; }
		public void SetAlpha(float a) { color.a = a; }
		public float GetAlpha() { return color.a; }
	}

	public class ParticleSystem : Component
	{
		bool playing;

		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public bool isPaused { get; private set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float duration { get; set; } = 1f;
		public float time { get; set; }
		public Color startColor { get; set; } = Color.white;
		public float startSize { get; set; } = 1f;
		public float startLifetime { get; set; } = 1f;
		public float startSpeed { get; set; } = 1f;
		public float startDelay { get; set; }
		public float playbackSpeed { get; set; } = 1f;
		public int particleCount { get; private set; }
		public bool enableEmission { get { return emission.enabled; } set { var e = emission; e.enabled = value; } }
		public EmissionModule emission { get; } = new EmissionModule();
		public MainModule main { get; } = new MainModule();

		public void Play() { Play(true); }
		public void Play(bool withChildren) { playing = true; isPaused = false; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { playing = false; particleCount = 0; }
		public void Pause() { isPaused = true; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
		public void Simulate(float t) { }
		public bool IsAlive() { return playing; }

		public class EmissionModule
		{
			public bool enabled { get; set; } = true;
			public MinMaxCurve rate { get; set; } = new MinMaxCurve { constantMax = 10f };
		}

		public struct MinMaxCurve
		{
			public float constantMin, constantMax;
		}

		public class MainModule
		{
			public bool loop { get; set; }
			public float duration { get; set; } = 1f;
			public float simulationSpeed { get; set; } = 1f;
			public MinMaxGradient startColor { get; set; } = new MinMaxGradient(Color.white);
		}

		public struct MinMaxGradient
		{
			public Color color;
			public MinMaxGradient(Color c) { color = c; }
			public static implicit operator MinMaxGradient(Color c) { return new MinMaxGradient(c); }
		}
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float normalizedTime { get; set; }
		public float length { get { return 1f; } }
		public WrapMode wrapMode { get; set; }
		public AnimationClip clip { get; internal set; }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationClip clip { get; set; }
		public bool isPlaying { get { return playing != null; } }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }

		public AnimationState this[string n]
		{
			get
			{
				if (!states.TryGetValue(n, out var s)) states[n] = s = new AnimationState { name = n };
				return s;
			}
		}

		public bool Play() { playing = clip != null ? clip.name : ""; return true; }
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop() { playing = null; }
		public void Stop(string n) { if (playing == n) playing = null; }
		public bool IsPlaying(string n) { return playing == n; }
		public void Rewind() { }
		public void CrossFade(string animation) { playing = animation; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void SetTrigger(string n) { parameters[n] = true; }
		public void ResetTrigger(string n) { parameters.Remove(n); }
		public void SetBool(string n, bool v) { parameters[n] = v; }
		public bool GetBool(string n) { return parameters.TryGetValue(n, out var v) && v is bool b && b; }
		public void SetInteger(string n, int v) { parameters[n] = v; }
		public int GetInteger(string n) { return parameters.TryGetValue(n, out var v) && v is int i ? i : 0; }
		public void SetFloat(string n, float v) { parameters[n] = v; }
		public float GetFloat(string n) { return parameters.TryGetValue(n, out var v) && v is float f ? f : 0f; }
		public void Play(string stateName) { }
		public void Play(string stateName, int layer) { }
		public void Play(string stateName, int layer, float normalizedTime) { }
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return playing; } }
		public float time { get; set; }

		public void Play() { playing = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void UnPause() { playing = clip != null; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}

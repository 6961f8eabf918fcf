// Stand-in for the Unity engine: renderers, camera, canvas, particles, animation and audio
// components. They hold the values the game sets and reads; nothing is drawn or played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material material { get; set; } = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public Bounds bounds { get { return sprite != null ? new Bounds(transform.position, Vector3.Scale(sprite.bounds.size, transform.lossyScale)) : new Bounds(transform.position, Vector3.zero); } }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		/// <summary>An orthographic camera looking down +z: the screen spans 2*orthographicSize world units in height.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			// The camera's rotation is ignored and only its position is used; Unity's conversion
			// applies the camera's full transform.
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

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform { get; set; }
		public Vector3 point { get; set; }
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	/// <summary>No physics world: rays hit nothing.</summary>
	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return new RaycastHit[0]; }
	}

	public class Canvas : Behaviour
	{
		public bool overrideSorting { get; set; }
		public int sortingOrder { get; set; }
		public Camera worldCamera { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}

	public class CanvasRenderer : Component { }

	public class ParticleSystem : Component
	{
		public bool isPaused { get; private set; }
		public float startLifetime { get; set; } = 1f;
		public int particleCount { get; private set; }
		public EmissionModule emission { get; } = new EmissionModule();

		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPaused = false; }
		public void Stop() { Stop(true); }
		/// <summary>
		/// Living particles are cleared at once and withChildren is ignored, while Unity's Stop by
		/// default only stops emitting and lets existing particles live on. Play here emits nothing
		/// either.
		/// </summary>
		public void Stop(bool withChildren) { particleCount = 0; }

		public class EmissionModule
		{
			public MinMaxCurve rate { get; set; } = new MinMaxCurve { constantMax = 10f };
		}

		public struct MinMaxCurve
		{
			public float constantMin, constantMax;
		}
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public float normalizedTime { get; set; }
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Both overloads report success without any clip, whereas Unity returns false when there
		/// is no animation to play.
		/// </summary>
		public bool Play() { return true; }
		public bool Play(string animation) { return true; }
		public void Stop() { }
	}

	public class Animator : Behaviour
	{
		public void Play(string stateName) { }
	}

	public class AudioSource : Behaviour
	{
		bool playing;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = clip != null; }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip c) { }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}
}

// Stand-in for the Unity engine: the frame loop (what the player runs each frame), Time, Invoke,
// coroutines and their yield instructions, and the destroy queue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The engine's frame loop. A start (or a test) calls Frame/Run to advance the game by a given delta.</summary>
	public static class EngineLoop
	{
		sealed class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static GameObject[] AllObjects() { return objects.Where(o => !o.destroyed).ToArray(); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed)
					foreach (var c in go.components.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed) yield return mb;
		}

		/// <summary>Wakes (Awake, OnEnable) or puts to sleep (OnDisable) the behaviours under go whose active state changed.</summary>
		internal static void RefreshActive(GameObject go)
		{
			if (go.destroyed) return;
			foreach (var c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				bool activeNow = go.activeInHierarchy;
				if (activeNow && !mb.awoken)
				{
					mb.awoken = true;
					Messages.Call(mb, "Awake");
				}
				bool shouldBeEnabled = activeNow && mb.enabled && !mb.destroyed;
				if (shouldBeEnabled && !mb.onEnableCalled)
				{
					mb.onEnableCalled = true;
					Messages.Call(mb, "OnEnable");
				}
				else if (!shouldBeEnabled && mb.onEnableCalled)
				{
					mb.onEnableCalled = false;
					Messages.Call(mb, "OnDisable");
					if (!go.activeInHierarchy) foreach (var co in mb.coroutines.ToArray()) co.Stop();
				}
			}
			foreach (var child in go.transform.children.ToArray()) RefreshActive(child.gameObject);
		}

		/// <summary>Runs frames of dt seconds until the given game time has passed.</summary>
		public static void Run(float seconds, float dt)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-6f) Frame(dt);
		}

		/// <summary>One frame: Start, FixedUpdate, Update, Invoke and coroutines, LateUpdate, end of frame, destroys.</summary>
		public static void Frame(float dt)
		{
			Time.Advance(dt);
			foreach (var mb in Behaviours())
				if (mb.isActiveAndEnabled && !mb.started)
				{
					mb.started = true;
					Messages.Call(mb, "Start");
				}
			// FixedUpdate runs exactly once per frame whatever dt is, unlike Unity, which runs it
			// on a fixed time step, so zero or several times in a frame.
			foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled && mb.started) Messages.Call(mb, "FixedUpdate");
			foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled && mb.started) Messages.Call(mb, "Update");
			RunInvokes();
			RunCoroutines(false);
			foreach (var mb in Behaviours()) if (mb.isActiveAndEnabled && mb.started) Messages.Call(mb, "LateUpdate");
			RunCoroutines(true);
			RunDestroys();
		}

		/// <summary>Quitting: OnApplicationQuit on every behaviour, as Unity does before it closes.</summary>
		public static void Quit()
		{
			foreach (var mb in Behaviours()) Messages.Call(mb, "OnApplicationQuit");
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
		{
			if (Messages.Find(mb.GetType(), method, 0) == null)
			{
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			invokes.Add(new InvokeEntry { target = mb, method = method, due = Time.time + Mathf.Max(0f, time), rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.target == (object)mb && (method == null || i.method == method)); }

		internal static bool IsInvoking(MonoBehaviour mb, string method) { return invokes.Any(i => i.target == (object)mb && (method == null || i.method == method)); }

		static void RunInvokes()
		{
			for (int guard = 0; guard < 10000; guard++)
			{
				var next = invokes.Where(i => i.due <= Time.time + 1e-5f).OrderBy(i => i.due).FirstOrDefault();
				if (next == null) return;
				if (next.target.destroyed) { invokes.Remove(next); continue; }
				// A rate of zero or less from InvokeRepeating gives a single call here, unlike
				// Unity, which throws for so small a repeat rate.
				if (next.rate > 0f) next.due += next.rate;
				else invokes.Remove(next);
				Messages.Call(next.target, next.method);
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var mb in Behaviours())
				foreach (var co in mb.coroutines.ToArray())
					if (!co.done && co.Ready(endOfFrame)) co.Step();
		}

		internal static void ScheduleDestroy(Object obj, float due)
		{
			destroyQueue.Add((obj, due));
		}

		static void RunDestroys()
		{
			var due = destroyQueue.Where(d => d.due <= Time.time + 1e-5f).ToArray();
			destroyQueue.RemoveAll(d => d.due <= Time.time + 1e-5f);
			foreach (var d in due) if (!d.obj.destroyed) DestroyNow(d.obj);
		}

		/// <summary>
		/// A Transform is destroyed by destroying its whole GameObject, unlike Unity, which refuses
		/// to destroy a Transform and logs an error.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (var c in go.components.ToArray()) DestroyComponent(c);
				go.transform.SetParentRaw(null);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (mb.onEnableCalled) { mb.onEnableCalled = false; Messages.Call(mb, "OnDisable"); }
				if (mb.awoken) Messages.Call(mb, "OnDestroy");
				foreach (var co in mb.coroutines.ToArray()) co.Stop();
				CancelInvoke(mb, null);
			}
			c.destroyed = true;
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; } = true;
		public float progress { get { return isDone ? 1f : 0f; } }
		/// <summary>
		/// Nothing reads this flag, and isDone starts true, unlike Unity, where a scene load with
		/// allowSceneActivation false stops at progress 0.9 and is not done until the flag is set.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly IEnumerator root;
		internal string methodName;
		internal bool done;
		object waitingOn;
		float resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			root = routine;
			this.methodName = methodName;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		internal bool Ready(bool endOfFrame)
		{
			switch (waitingOn)
			{
				case WaitForEndOfFrame _: return endOfFrame;
				case WaitForSeconds _: return !endOfFrame && Time.time >= resumeAt - 1e-5f;
				case Coroutine c: return !endOfFrame && c.done;
				case AsyncOperation op: return !endOfFrame && op.isDone;
				case WWW www: return !endOfFrame && www.isDone;
				// A plain yield resumes at the next coroutine pass, so a coroutine started in
				// Start, Update or an Invoke target resumes in that same frame, unlike Unity,
				// which resumes it in the next frame.
				default: return !endOfFrame;
			}
		}

		internal void Step()
		{
			waitingOn = null;
			while (!done)
			{
				var top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e, owner);
					Stop();
					return;
				}
				if (!moved)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				var current = top.Current;
				if (current is IEnumerator nested && !(current is CustomYieldInstruction)) { stack.Push(nested); continue; }
				if (current is CustomYieldInstruction custom)
				{
					if (!custom.keepWaiting) continue;
					stack.Push(custom);
					return;
				}
				waitingOn = current;
				if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
		}
	}
}

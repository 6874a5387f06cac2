// Stand-in for the Unity engine: Time on simulated game time, coroutines and their yield
// instructions (null, WaitForSeconds, AsyncOperation, nested enumerators, other coroutines).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float unscaledDeltaTime { get; private set; }
		static float frameDelta;
		internal static bool inFixedStep;
		internal static float levelLoadTime;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

		internal static void Reset() { scale = 1f; time = unscaledTime = frameDelta = unscaledDeltaTime = levelLoadTime = 0f; frameCount = 0; fixedDeltaTime = 0.02f; inFixedStep = false; }
		internal static void BeginFrame(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			frameDelta = dt * scale;
			time += frameDelta;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float until;
		public WaitForSecondsRealtime(float seconds) { until = Time.unscaledTime + seconds; }
		public override bool keepWaiting { get { return Time.unscaledTime < until - 1e-5f; } }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Phase { Update, EndOfFrame }
		static readonly List<Coroutine> running = new List<Coroutine>();

		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly string methodName;
		readonly IEnumerator first;
		object waitingFor;
		float waitUntil;
		int startFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner; this.methodName = methodName; first = routine;
			stack.Push(routine);
			running.Add(this);
		}

		internal bool Holds(IEnumerator routine) { return first == routine || stack.Contains(routine); }

		internal void Stop()
		{
			done = true;
			running.Remove(this);
			owner.coroutines.Remove(this);
		}

		internal static void Clear() { running.Clear(); }

		internal static void RunAll(Phase phase)
		{
			running.RemoveAll(c => c.done || c.owner.destroyed);
			foreach (Coroutine c in running.ToArray())
				if (!c.done && c.Ready(phase)) c.Step();
		}

		bool Ready(Phase phase)
		{
			if (startFrame == Time.frameCount && !(waitingFor is WaitForEndOfFrame)) return false;
			if (waitingFor is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (phase != Phase.Update) return false;
			if (waitingFor is WaitForSeconds) return Time.time >= waitUntil - 1e-5f;
			if (waitingFor is AsyncOperation) return ((AsyncOperation)waitingFor).isDone;
			if (waitingFor is Coroutine) return ((Coroutine)waitingFor).done;
			return true;
		}

		internal void Step()
		{
			startFrame = Time.frameCount;
			waitingFor = null;
			while (!done)
			{
				if (owner.destroyed) { Stop(); return; }
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.LogException(e); Stop(); return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator && !(y is CustomYieldInstruction)) { stack.Push((IEnumerator)y); continue; }
				if (y is CustomYieldInstruction) { if (((CustomYieldInstruction)y).keepWaiting) { stack.Push((IEnumerator)y); return; } continue; }
				waitingFor = y;
				if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}
	}
}

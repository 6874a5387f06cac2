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
		/// <summary>
		/// This stays at the frame's time during fixed steps; Unity returns Time.fixedTime there.
		/// </summary>
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		static float frameDelta;
		internal static bool inFixedStep;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

		internal static void Reset() { scale = 1f; time = frameDelta = 0f; frameCount = 0; fixedDeltaTime = 0.02f; inFixedStep = false; }
		internal static void BeginFrame(float dt)
		{
			frameCount++;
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

	public sealed class Coroutine : YieldInstruction
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingFor;
		float waitUntil;
		int startFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
			running.Add(this);
		}

		internal void Stop()
		{
			done = true;
			running.Remove(this);
			owner.coroutines.Remove(this);
		}

		internal static void Clear() { running.Clear(); }

		internal static void RunAll()
		{
			running.RemoveAll(c => c.done || c.owner.destroyed);
			foreach (Coroutine c in running.ToArray())
				if (!c.done && c.Ready()) c.Step();
		}

		bool Ready()
		{
			if (startFrame == Time.frameCount) return false;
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
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				waitingFor = y;
				if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}
	}
}

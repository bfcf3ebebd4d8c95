// Stand-in of the Unity engine: coroutines (Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate, AsyncOperation). Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class YieldInstruction
	{
	}

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed partial class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed partial class WaitForFixedUpdate : YieldInstruction
	{
	}

	public partial class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal List<IEnumerator> stack = new List<IEnumerator>();
		internal bool done;
		internal Runtime.Wait wait;
		internal object waitingFor;
		internal float until;
		internal int frame;
		internal List<Coroutine> waiters = new List<Coroutine>();
	}

	internal static partial class Runtime
	{
		internal enum Wait { Running, Frame, Seconds, Fixed, EndOfFrame, Routine, Done }
		internal enum Phase { Fixed, Update, EndOfFrame }

		static List<Coroutine> coroutines = new List<Coroutine>();

		// Runs the routine at once up to its first yield.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (!owner.go.activeInHierarchy || !owner.go.inScene)
			{
				EngineError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.methodName = methodName;
			co.routine = routine;
			co.stack.Add(routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			co.wait = Wait.Running;
			try
			{
				while (true)
				{
					IEnumerator top = co.stack[co.stack.Count - 1];
					bool more = top.MoveNext();
					if (co.done)
						return;
					if (!more)
					{
						co.stack.RemoveAt(co.stack.Count - 1);
						if (co.stack.Count > 0)
							continue;
						co.done = true;
						foreach (Coroutine w in co.waiters)
							if (!w.done && w.wait == Wait.Routine && w.waitingFor == co)
								Resume(w);
						return;
					}
					object y = top.Current;
					if (y is IEnumerator)
					{
						co.stack.Add((IEnumerator)y);
						continue;
					}
					Await(co, y);
					return;
				}
			}
			catch (Exception e)
			{
				co.done = true;
				Report(e);
			}
		}

		static void Await(Coroutine co, object y)
		{
			co.frame = Time.frameCount;
			co.waitingFor = y;
			if (y is WaitForSeconds)
			{
				co.wait = Wait.Seconds;
				co.until = Time.time + ((WaitForSeconds)y).seconds;
			}
			else if (y is WaitForFixedUpdate)
				co.wait = Wait.Fixed;
			else if (y is WaitForEndOfFrame)
				co.wait = Wait.EndOfFrame;
			else if (y is Coroutine && !((Coroutine)y).done)
			{
				co.wait = Wait.Routine;
				((Coroutine)y).waiters.Add(co);
			}
			else if (y is WWW || y is AsyncOperation)
				co.wait = Wait.Done;
			else
				co.wait = Wait.Frame;
		}

		static bool Ready(Coroutine co, Phase phase)
		{
			switch (co.wait)
			{
				case Wait.Frame:
					return phase == Phase.Update && Time.frameCount > co.frame;
				case Wait.Seconds:
					return phase == Phase.Update && Time.frameCount > co.frame && Time.time >= co.until;
				case Wait.Fixed:
					return phase == Phase.Fixed && Time.frameCount > co.frame;
				case Wait.EndOfFrame:
					return phase == Phase.EndOfFrame;
				case Wait.Routine:
					return phase == Phase.Update && ((Coroutine)co.waitingFor).done;
				case Wait.Done:
					WWW www = co.waitingFor as WWW;
					return phase == Phase.Update && (www != null ? www.isDone : ((AsyncOperation)co.waitingFor).isDone);
			}
			return false;
		}

		internal static void RunCoroutines(Phase phase)
		{
			int n = coroutines.Count;
			for (int i = 0; i < n; i++)
			{
				Coroutine co = coroutines[i];
				if (!co.done && Ready(co, phase))
					Resume(co);
			}
			if (phase == Phase.EndOfFrame)
				coroutines.RemoveAll(c => c.done);
		}

		// By name (started by name), or all of the behaviour's when the name is null.
		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner != (object)owner || co.done)
					continue;
				if (methodName != null && co.methodName != methodName)
					continue;
				co.done = true;
			}
		}

		static void ClearCoroutines()
		{
			foreach (Coroutine co in coroutines)
				co.done = true;
			coroutines.Clear();
		}
	}
}

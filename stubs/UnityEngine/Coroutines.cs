// Stand-in for Unity's coroutines and Invoke: yield null, WaitForSeconds on scaled time,
// WaitForFixedUpdate, WaitForEndOfFrame, nested coroutines and AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
		/// <summary>
		/// Sits at 0.9 from the start until the load is done, then 1; Unity's climbs from 0 while
		/// the scene loads.
		/// </summary>
		public float progress { get { return done ? 1f : 0.9f; } }
		/// <summary>
		/// Starts false here, where Unity's starts true.
		/// </summary>
		public bool allowSceneActivation { get; set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { None, Frame, Seconds, Fixed, EndOfFrame, Routine, Async }

		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal bool finished;
		internal Wait wait;
		internal float until;
		internal int frameYielded;
		internal Coroutine waitingOn;
		internal AsyncOperation asyncOp;
		internal Coroutine parent;
	}

	internal static class Scheduler
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float repeat;
		}

		static readonly List<Invocation> invokes = new List<Invocation>();

		public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = methodName;
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.finished = true;
				return co;
			}
			running.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (co.finished) return;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Runtime.ReportException(e);
				more = false;
			}
			if (!more)
			{
				Finish(co);
				return;
			}
			object y = co.routine.Current;
			co.frameYielded = Time.frameCount;
			co.waitingOn = null;
			co.asyncOp = null;
			if (y is WaitForSeconds)
			{
				co.wait = Coroutine.Wait.Seconds;
				co.until = Time.time + ((WaitForSeconds)y).seconds;
			}
			else if (y is WaitForFixedUpdate) co.wait = Coroutine.Wait.Fixed;
			else if (y is WaitForEndOfFrame) co.wait = Coroutine.Wait.EndOfFrame;
			else if (y is AsyncOperation)
			{
				co.wait = Coroutine.Wait.Async;
				co.asyncOp = (AsyncOperation)y;
			}
			else if (y is Coroutine || y is IEnumerator)
			{
				Coroutine child = y as Coroutine;
				if (child == null) child = Start(co.owner, (IEnumerator)y, null);
				if (child.finished)
				{
					co.wait = Coroutine.Wait.Frame;
				}
				else
				{
					co.wait = Coroutine.Wait.Routine;
					co.waitingOn = child;
					child.parent = co;
				}
			}
			else co.wait = Coroutine.Wait.Frame;
		}

		static void Finish(Coroutine co)
		{
			co.finished = true;
			running.Remove(co);
			Coroutine parent = co.parent;
			if (parent != null && !parent.finished && parent.waitingOn == co)
			{
				parent.waitingOn = null;
				Step(parent);
			}
		}

		static bool Alive(Coroutine co)
		{
			return !co.finished && !co.owner.destroyed && co.owner.gameObject.activeInHierarchy;
		}

		// Resumes the coroutines whose wait is over, of one kind of wait.
		public static void Resume(Coroutine.Wait kind)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (!Alive(co)) { if (!co.finished) Kill(co); continue; }
				bool ready;
				switch (co.wait)
				{
					case Coroutine.Wait.Frame: ready = kind == Coroutine.Wait.Frame && co.frameYielded < Time.frameCount; break;
					case Coroutine.Wait.Seconds: ready = kind == Coroutine.Wait.Frame && co.frameYielded < Time.frameCount && Time.time >= co.until - 1e-5f; break;
					case Coroutine.Wait.Async: ready = kind == Coroutine.Wait.Frame && co.asyncOp.done; break;
					case Coroutine.Wait.Fixed: ready = kind == Coroutine.Wait.Fixed; break;
					case Coroutine.Wait.EndOfFrame: ready = kind == Coroutine.Wait.EndOfFrame; break;
					default: ready = false; break;
				}
				if (ready) Step(co);
			}
		}

		static void Kill(Coroutine co)
		{
			co.finished = true;
			running.Remove(co);
		}

		public static void Stop(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in running.ToArray())
				if (co.owner == owner && co.methodName == methodName) StopTree(co);
		}

		static void StopTree(Coroutine co)
		{
			Kill(co);
			if (co.waitingOn != null && !co.waitingOn.finished) StopTree(co.waitingOn);
		}

		public static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in running.ToArray())
				if (ReferenceEquals(co.owner, owner)) Kill(co);
		}

		// Unity stops a script's coroutines and invokes when its object goes inactive or is destroyed.
		public static void OwnerGone(MonoBehaviour owner)
		{
			StopAll(owner);
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner));
		}

		public static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			Invocation inv = new Invocation();
			inv.owner = owner;
			inv.method = method;
			inv.at = Time.time + time;
			inv.repeat = repeat;
			invokes.Add(inv);
		}

		public static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
		}

		public static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || Time.time < inv.at - 1e-5f) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (inv.repeat > 0) inv.at += inv.repeat;
				else invokes.Remove(inv);
				object result;
				Messages.Call(inv.owner, inv.method, null, out result);
			}
		}

		public static void Clear()
		{
			running.Clear();
			invokes.Clear();
		}
	}
}

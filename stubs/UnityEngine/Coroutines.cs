// Stand-in for the Unity engine (UnityEngine): coroutines, WaitForSeconds and WWW (no network here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;          // set when started by name (StopCoroutine(string) stops only those)
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();  // a yielded IEnumerator runs nested
		internal bool done;
		internal int steppedFrame = -1;
		internal double resumeAt;
		internal Coroutine waitFor;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// No network: the request is done at once, with an error, no bytes and a blank texture.
	public sealed class WWW
	{
		public WWW(string url)
		{
			error = "no network in this stand-in: " + url;
			texture = new Texture2D(2, 2);
		}
		public string error { get; private set; }
		public int size { get { return 0; } }
		public Texture2D texture { get; private set; }
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> all = new List<Coroutine>();

		// Runs the first step at once, as Unity does.
		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (!mb.go.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + mb.go.objName + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, methodName = methodName };
			co.stack.Push(routine);
			all.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.steppedFrame = Engine.frame;
			co.waitFor = null;
			co.resumeAt = 0;
			while (true)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Messages.Report(co.owner, "coroutine " + (co.methodName ?? top.GetType().Name), e); co.done = true; return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) co.resumeAt = Engine.time + w.seconds - 1e-6;
				else if (y is Coroutine c) co.waitFor = c;
				return;   // null, WWW (done at once) and anything else: the next frame
			}
		}

		internal static void RunFrame()
		{
			int n = all.Count;
			for (int i = 0; i < n; i++)
			{
				Coroutine co = all[i];
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (co.steppedFrame == Engine.frame || co.resumeAt > Engine.time) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				Step(co);
			}
			all.RemoveAll(c => c.done);
		}

		internal static void Stop(MonoBehaviour mb, string methodName)
		{
			foreach (Coroutine co in all)
				if (ReferenceEquals(co.owner, mb) && (methodName == null || co.methodName == methodName)) co.done = true;
		}

		internal static void Clear()
		{
			foreach (Coroutine co in all) co.done = true;
			all.Clear();
		}
	}
}

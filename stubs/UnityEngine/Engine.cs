// Stand-in for the Unity engine (UnityEngine): the engine's inner loop, not a Unity API.
// Keeps the scene's objects, calls the scripts' messages by reflection, runs frames and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();     // creation order
		internal static readonly List<MonoBehaviour> monos = new List<MonoBehaviour>(); // creation order
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();
		internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		internal static readonly List<Camera> cameras = new List<Camera>();

		internal static int hold;      // > 0 while a scene is built or an object copied: messages wait
		internal static int frame;
		internal static double time;

		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string currentScene, pendingScene;

		internal static void Attach(GameObject g, Component c)
		{
			c.go = g;
			g.comps.Add(c);
			if (c is MonoBehaviour mb) monos.Add(mb);
			else if (c is Collider2D col) colliders.Add(col);
			else if (c is Rigidbody2D rb) bodies.Add(rb);
			else if (c is Camera cam) cameras.Add(cam);
		}

		// Makes a component (field initializers run), without messages.
		internal static Component Create(GameObject g, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			if (c is MonoBehaviour) Serial.FillNulls(c, 0);
			Attach(g, c);
			return c;
		}

		internal static Component AddComponent(GameObject g, Type type)
		{
			if (type == typeof(TextMesh) && g.GetComponent<Renderer>() == null) Create(g, typeof(Renderer));
			Component c = Create(g, type);
			if (c is MonoBehaviour mb) Sync(mb);
			return c;
		}

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		internal static Type FindComponentType(string name)
		{
			if (typeCache.TryGetValue(name, out Type found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) { found = t; break; }
				if (found != null) break;
			}
			typeCache[name] = found;
			return found;
		}

		// Brings one script's Awake/OnEnable/OnDisable in line with its object's activity and its enabled flag.
		internal static void Sync(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			bool active = mb.go.activeInHierarchy;
			if (!active) Coroutines.Stop(mb, null);
			if (hold > 0) return;
			if (active && !mb.awoken)
			{
				mb.awoken = true;
				Messages.Send(mb, "Awake", null);
				if (mb.destroyed) return;
				active = mb.go.activeInHierarchy;
			}
			bool want = active && mb.isEnabled;
			if (want && !mb.onEnabled) { mb.onEnabled = true; Messages.Send(mb, "OnEnable", null); }
			else if (!want && mb.onEnabled) { mb.onEnabled = false; Messages.Send(mb, "OnDisable", null); }
		}

		internal static void SyncHierarchy(GameObject g)
		{
			var list = new List<MonoBehaviour>();
			CollectScripts(g, list);
			foreach (MonoBehaviour mb in list) Sync(mb);
		}
		static void CollectScripts(GameObject g, List<MonoBehaviour> list)
		{
			foreach (Component c in g.comps) if (c is MonoBehaviour mb) list.Add(mb);
			foreach (Transform t in g.transform.kids) CollectScripts(t.go, list);
		}
		static void CollectObjects(GameObject g, List<GameObject> list)
		{
			list.Add(g);
			foreach (Transform t in g.transform.kids) CollectObjects(t.go, list);
		}

		internal static void SyncAll()
		{
			int n = monos.Count;
			for (int i = 0; i < n; i++) Sync(monos[i]);
		}

		// Destroy takes effect at once: OnDisable first, then the object is gone from every lookup.
		internal static void Destroy(Object o)
		{
			// No OnDestroy message is ever sent here, for a component or a whole object. Unity
			// sends OnDestroy, and its Object.Destroy delays the actual removal until after the
			// current frame's Update loop.
			if (o is null || o.destroyed) return;
			if (o is GameObject g) DestroyObject(g, true);
			else if (o is Transform) Console.Error.WriteLine("Destroying the transform component is not allowed.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb && mb.onEnabled) { mb.onEnabled = false; Messages.Send(mb, "OnDisable", null); }
				if (c.destroyed) return;
				c.destroyed = true;
				c.go.comps.Remove(c);
				if (c is MonoBehaviour m2) Coroutines.Stop(m2, null);
			}
			else o.destroyed = true;
		}

		internal static void DestroyObject(GameObject g, bool messages)
		{
			var all = new List<GameObject>();
			CollectObjects(g, all);
			if (messages)
				foreach (GameObject x in all)
					foreach (Component c in x.comps.ToArray())
						if (c is MonoBehaviour mb && mb.onEnabled && !mb.destroyed) { mb.onEnabled = false; Messages.Send(mb, "OnDisable", null); }
			if (g.destroyed) return;
			foreach (GameObject x in all)
			{
				x.destroyed = true;
				foreach (Component c in x.comps)
				{
					c.destroyed = true;
					if (c is MonoBehaviour mb) Coroutines.Stop(mb, null);
				}
			}
			if (g.transform.parentT != null) { g.transform.parentT.kids.Remove(g.transform); g.transform.parentT = null; }
			objects.RemoveAll(x => x.destroyed);
		}

		// ---- frames ----
		internal static void RunFrame()
		{
			// Each frame adds exactly 0.02 s and runs one FixedUpdate pass. Unity's frame time
			// varies, and it runs zero or more FixedUpdate steps per frame.
			frame++;
			time += 0.02;
			Input.BeginFrame();
			monos.RemoveAll(m => m.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			bodies.RemoveAll(b => b.destroyed);
			cameras.RemoveAll(c => c.destroyed);

			StartPass();
			CallAll("FixedUpdate");
			Physics2D.Step();
			StartPass();
			CallAll("Update");
			Coroutines.RunFrame();
			// No LateUpdate pass is run, while Unity calls LateUpdate after Update and coroutines.
			// OnGUI runs once a frame here, while Unity can call it several times a frame, once
			// per GUI event.
			CallAll("OnGUI");
			if (pendingScene != null)
			{
				string s = pendingScene;
				pendingScene = null;
				LoadScene(s);
			}
		}

		static void StartPass()
		{
			int n = monos.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour mb = monos[i];
				if (mb.onEnabled && !mb.started && !mb.destroyed) { mb.started = true; Messages.Send(mb, "Start", null); }
			}
		}

		static void CallAll(string message)
		{
			int n = monos.Count;
			for (int i = 0; i < n; i++)
			{
				MonoBehaviour mb = monos[i];
				if (!mb.onEnabled || !mb.started || mb.destroyed) continue;
				Messages.Msg m = Messages.Find(mb.GetType(), message);
				if (m != null) Messages.Invoke(mb, m, null, true);
			}
		}

		// Sends a message to every enabled script on an object (physics messages).
		internal static void SendToObject(GameObject g, string message, object arg)
		{
			// Only enabled scripts get the message here. Unity also sends collision and trigger
			// messages to disabled scripts.
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour mb && mb.onEnabled && !mb.destroyed) Messages.Send(mb, message, arg);
		}

		// ---- scenes ----
		internal static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out Action build)) { Console.Error.WriteLine("Level '" + name + "' couldn't be loaded: it is not registered."); return; }
			pendingScene = null;
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parentT == null && !g.persistent && !g.templateRoot) DestroyObject(g, true);
			currentScene = name;
			hold++;
			try { build(); }
			catch (Exception e) { Console.Error.WriteLine("Exception while building scene " + name + ": " + e); }
			finally { hold--; }
			if (hold == 0) SyncAll();
		}

		internal static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.transform.parentT == null) DestroyObject(g, false);
			objects.Clear(); monos.Clear(); colliders.Clear(); bodies.Clear(); cameras.Clear();
			Coroutines.Clear();
			Physics2D.Reset();
			hold = 0; frame = 0; time = 0;
			currentScene = null; pendingScene = null;
		}
	}

	// Unity messages and SendMessage: methods found by name on the script's class (private ones too).
	internal static class Messages
	{
		internal sealed class Msg
		{
			internal MethodInfo method;
			internal Type param;   // null when the method takes no argument
			internal object[] Args(object arg)
			{
				if (param == null) return null;
				if (arg == null && param.IsValueType) arg = Activator.CreateInstance(param);
				return new[] { arg };
			}
		}

		static readonly Dictionary<(Type, string), Msg> cache = new Dictionary<(Type, string), Msg>();

		internal static Msg Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out Msg msg)) return msg;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo zero = null, one = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == 0 && zero == null) zero = m;
					else if (n == 1 && one == null) one = m;
				}
				if (one != null) { msg = new Msg { method = one, param = one.GetParameters()[0].ParameterType }; break; }
				if (zero != null) { msg = new Msg { method = zero }; break; }
			}
			cache[(type, name)] = msg;
			return msg;
		}

		internal static void Send(MonoBehaviour mb, string name, object arg)
		{
			Msg m = Find(mb.GetType(), name);
			if (m != null) Invoke(mb, m, arg, true);
		}

		// Calls the method; an exception is printed (with its stack) and the game goes on, as in Unity.
		// A message that returns IEnumerator (e.g. `IEnumerator Start()`) runs as a coroutine.
		internal static object Invoke(MonoBehaviour mb, Msg m, object arg, bool startCoroutine)
		{
			try
			{
				object r = m.method.Invoke(mb, m.Args(arg));
				if (startCoroutine && r is IEnumerator e) mb.StartCoroutine(e);
				return r;
			}
			catch (TargetInvocationException e) { Report(mb, m.method.Name, e.InnerException ?? e); }
			catch (ArgumentException e) { Report(mb, m.method.Name, e); }
			return null;
		}

		internal static void Report(MonoBehaviour mb, string where, Exception e)
		{
			string owner = mb is null ? "" : mb.GetType().Name + "." ;
			string obj = mb is null || mb.go is null ? "" : " on '" + mb.go.objName + "'";
			Console.Error.WriteLine("Exception in " + owner + where + obj + ": " + e);
		}
	}
}

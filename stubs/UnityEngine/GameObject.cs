// Stand-in for the Unity engine (UnityEngine): GameObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool templateRoot;   // made by Host.NewPrefab: outside the scene
		internal bool persistent;     // DontDestroyOnLoad
		internal bool copy;           // made by Instantiate

		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// its tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			objName = name;
			transform = new Transform();
			Engine.Attach(this, transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get
			{
				for (GameObject g = this; ; g = g.transform.parentT.go)
				{
					if (!g.activeSelfFlag) return false;
					if (g.transform.parentT == null) return !g.templateRoot;
				}
			}
		}
		internal bool IsTemplate
		{
			get
			{
				GameObject g = this;
				while (g.transform.parentT != null) g = g.transform.parentT.go;
				return g.templateRoot;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool before = activeInHierarchy;
			activeSelfFlag = value;
			if (before != activeInHierarchy) Engine.SyncHierarchy(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps) if (c is T t) return t;
			return default(T);
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in comps)
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					if (t.Name == type) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)Engine.AddComponent(this, typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = Engine.FindComponentType(className);
			if (t == null) { Console.Error.WriteLine("AddComponent: no component class named '" + className + "'"); return null; }
			return Engine.AddComponent(this, t);
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in comps.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					Messages.Msg m = Messages.Find(mb.GetType(), methodName);
					if (m == null) continue;
					received = true;
					Messages.Invoke(mb, m, value, true);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver! (" + objName + ")");
		}

		// An active scene object by name, or by a path "a/b" (a leading "/" means a top-level object).
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool rooted = name.StartsWith("/");
			foreach (GameObject g in Engine.objects)
			{
				if (g.destroyed || g.objName != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					if (parts[i] == "" && i == 0) break;
					t = t.parentT;
					ok = t != null && t.go.objName == parts[i];
				}
				if (ok && rooted && t.parentT != null) ok = false;
				if (ok) return g;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that matches no object gives null here, even one never defined. Unity throws
			// for an undefined tag.
			foreach (GameObject g in Engine.objects)
				if (!g.destroyed && g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lpos;
		internal Quaternion lrot = Quaternion.identity;
		internal Vector3 lscale = new Vector3(1f, 1f, 1f);
		internal Transform parentT;
		internal readonly List<Transform> kids = new List<Transform>();

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }

		public Vector3 position
		{
			get { return parentT == null ? lpos : parentT.ToWorld(lpos); }
			set { lpos = parentT == null ? value : parentT.ToLocal(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lrot : parentT.rotation * lrot; }
			set { lrot = parentT == null ? value : parentT.rotation.Inverse() * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = lscale;
				for (Transform p = parentT; p != null; p = p.parentT) s = new Vector3(s.x * p.lscale.x, s.y * p.lscale.y, s.z * p.lscale.z);
				return s;
			}
		}

		// A point in this transform's local space to world space, and back.
		internal Vector3 ToWorld(Vector3 p)
		{
			Vector3 q = lpos + lrot * new Vector3(p.x * lscale.x, p.y * lscale.y, p.z * lscale.z);
			return parentT == null ? q : parentT.ToWorld(q);
		}
		internal Vector3 ToLocal(Vector3 w)
		{
			Vector3 p = parentT == null ? w : parentT.ToLocal(w);
			Vector3 q = lrot.Inverse() * (p - lpos);
			return new Vector3(Div(q.x, lscale.x), Div(q.y, lscale.y), Div(q.z, lscale.z));
		}
		static float Div(float a, float b) { return Math.Abs(b) < 1E-09f ? 0f : a / b; }

		// Setting the parent keeps the world position, rotation and scale, as Unity's `transform.parent =`.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (ReferenceEquals(parentT, value)) return;
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				bool wasActive = go.activeInHierarchy;
				if (parentT != null) parentT.kids.Remove(this);
				parentT = value;
				if (value != null) value.kids.Add(this);
				position = wp;
				rotation = wr;
				Vector3 ps = value == null ? new Vector3(1f, 1f, 1f) : value.lossyScale;
				lscale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
				if (wasActive != go.activeInHierarchy) Engine.SyncHierarchy(go);
			}
		}

		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}

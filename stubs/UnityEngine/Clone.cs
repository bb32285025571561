// Stand-in for the Unity engine (UnityEngine): Instantiate and the serialized-field rules it follows
// (not a Unity API). Copies an object tree as Unity's serialization does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable SYSLIB0050   // the [Serializable] / [NonSerialized] flags are what Unity goes by

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject or a Component can be copied; any other Object fails this cast,
			// whereas Unity's Instantiate also copies assets such as a Material.
			GameObject src = original as GameObject ?? ((Component)original).go;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root;
			Engine.hold++;
			try
			{
				root = CloneTree(src, null, map, pairs);
				root.objName = src.objName + "(Clone)";
				root.copy = true;
				root.transform.lpos = place ? position : src.transform.position;
				root.transform.lrot = place ? rotation : src.transform.rotation;
				foreach (var p in pairs)
				{
					p.Value.CopyFrom(p.Key, map);
					if (p.Value is MonoBehaviour) Serial.FillNulls(p.Value, 0);
				}
			}
			finally { Engine.hold--; }
			if (Engine.hold == 0) Engine.SyncHierarchy(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var g = new GameObject(s.objName) { tag = s.tag, layer = s.layer };
			g.activeSelfFlag = s.activeSelfFlag;
			Transform st = s.transform, gt = g.transform;
			map[s] = g;
			map[st] = gt;
			gt.lpos = st.lpos; gt.lrot = st.lrot; gt.lscale = st.lscale;
			if (parent != null) { gt.parentT = parent; parent.kids.Add(gt); }
			foreach (Component c in s.comps)
			{
				if (c is Transform) continue;
				Component d = Engine.Create(g, c.GetType());
				map[c] = d;
				pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			foreach (Transform k in st.kids.ToArray()) CloneTree(k.go, gt, map, pairs);
			return g;
		}
	}

	// Which fields Unity serializes (public or [SerializeField], of a serializable type) and how they copy.
	internal static class Serial
	{
		const int MaxDepth = 7;
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

		internal static FieldInfo[] Fields(Type type)
		{
			if (cache.TryGetValue(type, out FieldInfo[] found)) return found;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
						list.Add(f);
			found = list.ToArray();
			cache[type] = found;
			return found;
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
			if (IsList(t)) return IsElement(t.GetGenericArguments()[0]);
			return IsElement(t);
		}
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		static bool IsElement(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Assembly == typeof(Object).Assembly) || IsPlain(t);
		}
		// A [Serializable] class or struct of the game's own (not a .NET library type, not generic).
		static bool IsPlain(Type t)
		{
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsGenericType && !t.IsAbstract && !t.IsInterface
				&& !t.IsArray && !t.IsPrimitive && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
				&& !(t.Namespace ?? "").StartsWith("System");
		}

		static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map, depth));
		}

		// References into the copied tree are re-pointed, other references kept; arrays, lists and
		// [Serializable] plain objects become new ones.
		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth), i);
				return r;
			}
			if (IsList(t))
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) r.Add(Copy(e, map, depth));
				return r;
			}
			if (depth >= MaxDepth) return null;
			object c = New(t);
			CopyFields(v, c, map, depth + 1);
			return c;
		}

		// As in Unity, serialized arrays, lists, strings and [Serializable] objects of a script are never null.
		internal static void FillNulls(object o, int depth)
		{
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				if (f.GetValue(o) != null) continue;
				Type t = f.FieldType;
				if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (IsList(t)) f.SetValue(o, Activator.CreateInstance(t));
				else if (t == typeof(string)) f.SetValue(o, "");
				else if (IsPlain(t) && !t.IsValueType && depth < MaxDepth)
				{
					object v = New(t);
					FillNulls(v, depth + 1);
					f.SetValue(o, v);
				}
			}
		}
	}
}

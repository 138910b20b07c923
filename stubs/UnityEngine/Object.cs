// Stand-in for the engine's UnityEngine.Object: names, "destroyed means null" equality,
// Destroy / DontDestroyOnLoad / FindObjectOfType, and Instantiate (a hierarchy copy that copies
// serialized fields and points references inside the copied hierarchy at the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string objName = "";
		internal bool destroyed;
		internal bool pendingDestroy;

		public string name
		{
			get { Component c = this as Component; return c != null && c.gameObject != null ? c.gameObject.objName : objName; }
			set { Component c = this as Component; if (c != null && c.gameObject != null) c.gameObject.objName = value; else objName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return (o == null || o is Object) && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Destroyed at the end of the current frame (when called between frames: at the start of the next).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			World.ScheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in World.FindAll(type)) return o;
			return null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> list = new List<T>();
			foreach (Object o in World.FindAll(typeof(T))) list.Add((T)o);
			return list.ToArray();
		}
		public static Object[] FindObjectsOfType(Type type) { return World.FindAll(type).ToArray(); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, true, position, rotation);
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}
	}

	// The hierarchy copy behind Object.Instantiate.
	static class Cloner
	{
		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).gameObject;
			// Only GameObjects and Components can be copied in this stub, which throws for
			// anything else. Unity's Instantiate also copies other Object kinds, such as
			// ScriptableObject assets.
			if (src == null) throw new ArgumentException("Instantiate needs a GameObject or a Component.");

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> created = new List<GameObject>();
			GameObject root = CloneTree(src, null, map, created);
			root.objName = src.objName + "(Clone)";
			Transform t = root.transform;
			t.localPosition = place ? position : src.transform.position;
			t.localRotation = place ? rotation : src.transform.rotation;

			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, 0);
					Behaviour b = pair.Key as Behaviour;
					if (b != null) ((Behaviour)pair.Value).enabledSelf = b.enabledSelf;
				}
			}
			foreach (GameObject go in created) World.Register(go);
			World.Activated(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> created)
		{
			GameObject go = new GameObject(src.objName, false);
			created.Add(go);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfValue = src.activeSelfValue;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (parent != null) t.AttachTo(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObjectValue = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, t, map, created);
			return go;
		}

		static bool IsEngineBase(Type t)
		{
			return t == null || t == typeof(object) || t == typeof(ValueType) || t == typeof(Object)
				|| t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
		}

		// Copies the serialized fields: public or [SerializeField], not static/const/readonly/[NonSerialized].
		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
		{
			for (Type t = type; !IsEngineBase(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					object value;
					if (CopyValue(f.GetValue(src), f.FieldType, map, depth, out value)) f.SetValue(dst, value);
				}
			}
		}

		static bool CopyValue(object v, Type type, Dictionary<object, object> map, int depth, out object result)
		{
			result = v;
			if (typeof(Object).IsAssignableFrom(type))
			{
				object copy;
				if (v != null && map.TryGetValue(v, out copy)) result = copy;
				return true;
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
			if (depth > 7 || typeof(Delegate).IsAssignableFrom(type)) return false;
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				if (v == null) return true;
				Array a = (Array)v;
				Type et = type.GetElementType();
				Array copy = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e;
					if (!CopyValue(a.GetValue(i), et, map, depth + 1, out e)) return false;
					copy.SetValue(e, i);
				}
				result = copy;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				if (v == null) return true;
				Type et = type.GetGenericArguments()[0];
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v)
				{
					object e;
					if (!CopyValue(item, et, map, depth + 1, out e)) return false;
					copy.Add(e);
				}
				result = copy;
				return true;
			}
			if (type.IsValueType)
			{
				// v is a fresh boxed copy: remap its fields in place
				if (v != null && !IsSystemType(type)) CopyFields(v, v, type, map, depth + 1);
				return true;
			}
			if (!type.IsDefined(typeof(SerializableAttribute), false) || type.IsAbstract || IsSystemType(type)) return false;
			// A null field of a serializable class stays null in the copy here. Unity's serializer
			// does not keep null for such fields, so there the clone gets a new default instance.
			if (v == null) return true;
			// The copy is built from the value's runtime type, so an instance of a derived class
			// stays derived here. Unity serializes such a field (without SerializeReference) as
			// its declared type, dropping the derived class's data.
			object obj = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, obj, v.GetType(), map, depth + 1);
			result = obj;
			return true;
		}

		static bool IsSystemType(Type t)
		{
			return t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System."));
		}
	}
}

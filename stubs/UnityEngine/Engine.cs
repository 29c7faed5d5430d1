// Stand-in for the Unity engine (not rebuilt): the player loop. The start program (player/)
// registers the scenes and prefabs, sets the input and calls Frame; the engine calls Awake, Start
// and Update, carries out Destroy at the end of the frame and swaps scenes after it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		internal static string pendingScene;

		public static float frameTime = 1f / 30f;
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp, quit;
		public static string sceneName;

		public static IEnumerable<GameObject> SceneObjects { get { return objects.FindAll(o => o && o.activeInHierarchy); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Builds a prefab: an asset that is never found by tag, never updated and kept across scene loads.
		public static GameObject RegisterPrefab(string path, Func<GameObject> build)
		{
			bool was = building;
			building = true;
			GameObject prefab = build();
			building = was;
			MarkAsset(prefab.transform);
			prefabs[path] = prefab;
			return prefab;
		}

		static void MarkAsset(Transform t)
		{
			t.gameObject.isAsset = true;
			objects.Remove(t.gameObject);
			foreach (Transform child in t) MarkAsset(child);
		}

		// Opens a scene as the engine does: every scene object goes, the scene is built, then woken.
		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (GameObject o in objects.ToArray()) Kill(o.transform);
			objects.Clear();
			destroyQueue.Clear();
			sceneName = name;
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy) AwakeTree(o);
		}

		public static void Frame()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				if (o && o.activeInHierarchy)
					foreach (Component c in o.components.ToArray())
						if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			foreach (MonoBehaviour b in behaviours)
				if (!b.started && Live(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.started && Live(b)) Call(b, "Update");
			mouseDown = mouseUp = false;
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject) Kill(((GameObject)o).transform);
				else if (o is Component && o)
				{
					o.destroyed = true;
					((Component)o).gameObject.components.Remove((Component)o);
				}
				else o.destroyed = true;
			}
			destroyQueue.Clear();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		// Destroys an object with the children it has at this moment.
		static void Kill(Transform t)
		{
			foreach (Transform child in t) Kill(child);
			GameObject o = t.gameObject;
			o.destroyed = true;
			foreach (Component c in o.components) c.destroyed = true;
			if (t.parent != null) t.parent.children.Remove(t);
			objects.Remove(o);
		}

		internal static void AwakeTree(GameObject o)
		{
			if (building || o.isAsset) return;
			foreach (Component c in o.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken && b)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			}
			foreach (Transform child in o.transform)
				if (child.gameObject.active) AwakeTree(child.gameObject);
		}

		static void Call(MonoBehaviour b, string method)
		{
			Type type = b.GetType();
			string key = type.FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) return;
			try
			{
				m.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception in " + key + ": " + e.InnerException);
			}
		}

		// A deep copy of a game object with its children and components; references to objects inside
		// the copied hierarchy point at the copies.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(original.transform, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) AwakeTree(copy);
			return copy;
		}

		static GameObject CopyTree(Transform t, Dictionary<Object, Object> map)
		{
			GameObject o = t.gameObject, copy = new GameObject(o.name);
			copy.tag = o.tag;
			copy.active = o.active;
			map[o] = copy;
			map[t] = copy.transform;
			copy.transform.localPosition = t.localPosition;
			copy.transform.localRotation = t.localRotation;
			copy.transform.localScale = t.localScale;
			foreach (Component c in o.components)
				if (!(c is Transform) && c)
				{
					Component cc = (Component)Activator.CreateInstance(c.GetType());
					copy.Attach(cc);
					map[c] = cc;
				}
			foreach (Transform child in t)
			{
				Transform cc = CopyTree(child, map).transform;
				cc.parent = copy.transform;
				cc.localPosition = child.localPosition;
				cc.localRotation = child.localRotation;
				cc.localScale = child.localScale;
			}
			return copy;
		}

		// The game's scripts keep their public fields; the engine's own components keep all their state.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != typeof(Component) && type != typeof(Behaviour); type = type.BaseType)
			{
				bool own = type.Namespace == "UnityEngine";
				if (type == typeof(MonoBehaviour)) break;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (own || f.IsPublic) f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null && map.ContainsKey(o)) return map[o];
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
	}
}

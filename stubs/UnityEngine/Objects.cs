// Stand-in for the Unity engine (UnityEngine): objects, components, behaviours with Invoke and
// coroutines, and the copy that Instantiate makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>A destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>The components of that type on active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Engine.Active())
				foreach (Component c in g.components)
					if (c is T)
						found.Add((T)c);
			return found.ToArray();
		}

		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			// Anything but a GameObject is ignored, and the object leaves the scene list at once.
			// Unity also destroys components and other objects, and carries out the destruction
			// after the current frame's update.
			if (go is null || go.destroyed)
				return;
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			Engine.objects.Remove(go);
		}

		/// <summary>Copies the object with its components and their field values; references to
		/// the original's own parts point at the copy's.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			Dictionary<object, object> map = new Dictionary<object, object> { { source, copy }, { source.transform, copy.transform } };
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component cc = c.Copy();
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Component cc in copy.components)
				for (Type t = cc.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(cc);
						if (v != null && map.ContainsKey(v))
							f.SetValue(cc, map[v]);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.activeSelf = source.activeSelf;
			Engine.Awaken(copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; } = true;
		internal bool awake;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value)
				Engine.Awaken(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}
		/// <summary>
		/// Searches only this object's own components; Unity's version also searches the object's
		/// children.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component { return GetComponent<T>(); }

		public static GameObject Find(string name) { return Engine.Active().Find(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.Active().Find(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().FindAll(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Calls the named method of this component after the given game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time });
		}

		/// <summary>Runs to the first yield at once; the rest goes on a step a frame.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(this, routine);
		}
	}
}

// Stand-in for the Unity engine, not Unity itself: its objects, components and transforms, with
// only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null)
				return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object other && this == other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here, and a component passed in fails this cast;
			// Unity also accepts a component, clones its whole object and returns the copy's
			// matching component.
			GameObject source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			foreach (Transform t in source.GetComponentsInChildren<Transform>())
			{
				GameObject copy = (GameObject)t.gameObject.MemberwiseClone();
				copy.prefab = false;
				map[t.gameObject] = copy;
				foreach (Component c in t.gameObject.components)
					map[c] = (Component)c.MemberwiseClone();
			}
			foreach (Object copy in map.Values)
				Remap(copy, map);
			foreach (Object copy in map.Values)
				if (copy is Component c)
					Host.components.Add(c);
			GameObject clone = (GameObject)map[source];
			clone.transform.parentT = null;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// Awake runs on every cloned behaviour, even on an inactive object, whereas Unity
			// waits until that object is activated.
			foreach (Object copy in map.Values)
				if (copy is MonoBehaviour b)
				{
					b.started = false;
					b.invokes = new List<MonoBehaviour.Repeat>();
					Host.Call(b, "Awake");
				}
			return clone;
		}

		// Points every reference into the copied hierarchy at the copy, and gives the copy its
		// own lists, arrays and tables, as Unity's serializer does.
		static void Remap(Object copy, Dictionary<Object, Object> map)
		{
			for (Type type = copy.GetType(); type != null; type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(copy);
					if (value is Object o && map.ContainsKey(o))
						f.SetValue(copy, map[o]);
					else if (value is IList list && !(value is string))
					{
						IList own = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
						for (int i = 0; i < own.Count; i++)
							if (own[i] is Object e && map.ContainsKey(e))
								own[i] = map[e];
						f.SetValue(copy, own);
					}
					else if (value is IDictionary table)
					{
						IDictionary own = (IDictionary)Activator.CreateInstance(value.GetType());
						foreach (DictionaryEntry e in table)
							own[e.Key] = e.Value;
						f.SetValue(copy, own);
					}
				}
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Host.doomed.Add((obj, Time.now + t));
		}

		internal virtual void End()
		{
			destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool active = true;
		internal bool prefab;
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		internal bool live
		{
			get { return !destroyed && !prefab && active && (transform.parent == null || transform.parent.gameObject.live); }
		}

		public void SetActive(bool value)
		{
			// This stub only sets the flag; Unity also calls OnEnable or OnDisable on the object's
			// behaviours when the state changes.
			active = value;
		}

		public bool CompareTag(string value)
		{
			// A tag that is not defined just compares false in this stub, whereas Unity also
			// reports an error for it.
			return tag == value;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			// Unity's serializer leaves public lists and arrays empty, and [Serializable] classes new.
			foreach (FieldInfo f in typeof(T).GetFields())
				if (f.GetValue(c) == null && !typeof(Object).IsAssignableFrom(f.FieldType))
				{
					if (f.FieldType.IsArray)
						f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (typeof(IList).IsAssignableFrom(f.FieldType) || ((f.FieldType.Attributes & TypeAttributes.Serializable) != 0 && f.FieldType != typeof(string)))
						f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
			components.Add(c);
			Host.components.Add(c);
			if (c is MonoBehaviour b)
				Host.Call(b, "Awake");
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			// Components on inactive children are included here, whereas Unity's default call
			// leaves them out unless includeInactive is passed.
			var found = new List<T>(components.OfType<T>());
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		internal override void End()
		{
			base.End();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.End();
			foreach (Component c in components)
				c.End();
			if (transform.parent != null)
				transform.parent.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		public bool CompareTag(string value)
		{
			return gameObject.CompareTag(value);
		}

		internal override void End()
		{
			base.End();
			Host.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal class Repeat
		{
			public string method;
			public float due;
			public float rate;
		}

		internal bool started;
		internal List<Repeat> invokes = new List<Repeat>();

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Repeat { method = methodName, due = Time.now + time, rate = repeatRate });
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentT; }
		}

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0, 0, 1); }
		}

		public Vector3 right
		{
			get { return rotation * new Vector3(1, 0, 0); }
		}

		public Vector3 up
		{
			get { return rotation * new Vector3(0, 1, 0); }
		}

		// Keeps the world pose, as Unity's SetParent does by default.
		public void SetParent(Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentT != null)
				parentT.children.Remove(this);
			parentT = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			position = p;
			rotation = r;
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position = position + (relativeTo == Space.Self ? rotation * translation : translation);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return Quaternion.Inverse(rotation) * (point - position);
		}
	}
}

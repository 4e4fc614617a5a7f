// Stand-in for the Unity engine (UnityEngine.GameObject): components, tags, active state with
// Awake and OnEnable on activation, the GetComponent lookups, SendMessage and the static finds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keepOnLoad;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Scene.roots.Add(this);
		}

		public Transform transform { get; internal set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && !Scene.loading)
				Scene.Activate(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			if (c is Transform t)
			{
				transform = t;
				components.Insert(0, t);
			}
			else
				components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(transform is RectTransform))
					UseRectTransform();
				return transform;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			// A UI component's object is laid out by a RectTransform.
			if (c is UI.UIBehaviour || c is Canvas)
				UseRectTransform();
			if (!Scene.loading && activeInHierarchy)
				Scene.Activate(c);
			return c;
		}

		void UseRectTransform()
		{
			if (transform is RectTransform)
				return;
			Transform old = transform;
			RectTransform rect = new RectTransform();
			rect.gameObject = this;
			rect.TakePlaceOf(old);
			components[0] = rect;
			transform = rect;
			old.destroyed = true;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T found && !c.destroyed)
					return found;
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.components)
			{
				if (c is T t && !c.destroyed)
					found.Add(t);
			}
			for (int i = 0; i < go.transform.childCount; i++)
				Collect(go.transform.GetChild(i).gameObject, includeInactive, found);
		}

		// Calls the method of that name on every script of this object.
		public void SendMessage(string methodName)
		{
			// A method that no script on the object has is skipped in silence here; Unity's
			// SendMessage logs an error when nothing receives the message.
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour m)
					Scene.Call(m, methodName);
			}
		}

		public static GameObject Find(string name)
		{
			// The name is compared whole here; Unity's Find also takes a name containing '/' as a
			// path through the hierarchy.
			return Scene.FindActive(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// Any tag is accepted here, and one that is not defined gives null; Unity throws when
			// the tag is not defined in the tag manager.
			return Scene.FindActive(go => go.tag == tag);
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		internal void DestroyTree()
		{
			if (destroyed)
				return;
			for (int i = transform.childCount - 1; i >= 0; i--)
				transform.GetChild(i).gameObject.DestroyTree();
			transform.Detach();
			Scene.roots.Remove(this);
			foreach (Component c in components)
				c.destroyed = true;
			destroyed = true;
		}
	}
}

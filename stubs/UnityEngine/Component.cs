// Stand-in for the Unity engine (UnityEngine.Component and Behaviour): the owner object, its
// transform and tag, the GetComponent lookups and the enabled switch (OnEnable when it turns on).
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
					return;
				enabledValue = value;
				if (value && gameObject != null && gameObject.activeInHierarchy && !Scene.loading)
					Scene.Activate(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return enabledValue && gameObject != null && gameObject.activeInHierarchy; }
		}
	}
}

// Stand-in for the Unity engine (UnityEngine.Transform and RectTransform): position kept relative
// to the parent, scale, angles, rotation, the child list, Find by path and sibling order.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;
		/// <summary>
		/// In this stub, rotation is a field of its own and is not tied to localEulerAngles. In
		/// Unity, rotation and localEulerAngles read and write the same rotation.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// World position here is the parent's world position plus localPosition, leaving out
			// the parent's rotation and scale, which Unity applies.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent)
		{
			SetParent(newParent, true);
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			bool wasActive = gameObject.activeInHierarchy;
			Detach();
			parentTransform = newParent;
			if (newParent == null)
				Scene.roots.Add(gameObject);
			else
				newParent.children.Add(this);
			if (worldPositionStays)
				position = world;
			if (!wasActive && gameObject.activeInHierarchy && !Scene.loading)
				Scene.Activate(gameObject);
		}

		internal void Detach()
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			else
				Scene.roots.Remove(gameObject);
			parentTransform = null;
		}

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.gameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
					return null;
				current = next;
			}
			return current;
		}

		public void SetAsFirstSibling()
		{
			List<Transform> siblings = parentTransform != null ? parentTransform.children : null;
			if (siblings != null && siblings.Remove(this))
				siblings.Insert(0, this);
		}

		internal void CopyLocal(Transform other)
		{
			localPosition = other.localPosition;
			localScale = other.localScale;
			localEulerAngles = other.localEulerAngles;
			rotation = other.rotation;
		}

		// Puts this transform where another stood in the hierarchy (a RectTransform replacing a Transform).
		internal void TakePlaceOf(Transform old)
		{
			CopyLocal(old);
			parentTransform = old.parentTransform;
			if (parentTransform != null)
				parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			children = old.children;
			foreach (Transform child in children)
				child.parentTransform = this;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}

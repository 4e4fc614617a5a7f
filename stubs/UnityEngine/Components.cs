// Stand-in for the Unity engine's built-in components and assets: they hold the data that the
// scripts set and read; nothing is drawn or played.
using System;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float widthMultiplier = 1f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public bool orthographic;
	}

	public class Canvas : Behaviour
	{
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// In this stub isPlaying turns true on Play and never turns false again, since nothing
		/// plays; in Unity it turns false when the animation ends.
		/// </summary>
		public bool Play()
		{
			isPlaying = true;
			return true;
		}
	}

	public class Animator : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public ParticleSystem()
		{
		}

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}

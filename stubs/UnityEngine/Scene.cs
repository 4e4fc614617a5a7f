// Stand-in for the Unity engine: the engine's own state behind the frame loop (the objects of the
// scene, the lifecycle calls, coroutines, Invokes and scene loading). Not Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal class PendingInvoke
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal float due;
		}

		internal static List<GameObject> roots = new List<GameObject>();
		internal static bool loading;
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			string key = type.FullName + "." + name + "/" + parameterCount;
			if (methods.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameterCount)
					{
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour m, string name)
		{
			MethodInfo method = FindMethod(m.GetType(), name, 0);
			if (method != null)
				method.Invoke(m, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static bool IsLive(MonoBehaviour m)
		{
			return !m.destroyed && m.enabledValue && m.gameObject.activeInHierarchy;
		}

		// The component's object has become active, or the component was added or enabled on an active one.
		internal static void Activate(Component c)
		{
			if (!(c is MonoBehaviour m) || m.destroyed)
				return;
			if (!m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake");
			}
			if (IsLive(m))
				Call(m, "OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				Activate(c);
			foreach (Transform child in go.transform.children.ToArray())
				Activate(child.gameObject);
		}

		// After a load or a clone: Awake and OnEnable for the active components that have not woken yet.
		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour m && !m.awoken)
					Activate(m);
			}
			foreach (Transform child in go.transform.children.ToArray())
				Awaken(child.gameObject);
		}

		internal static GameObject FindActive(Predicate<GameObject> match)
		{
			foreach (GameObject root in roots.ToArray())
			{
				GameObject found = FindActive(root, match);
				if (found != null)
					return found;
			}
			return null;
		}

		static GameObject FindActive(GameObject go, Predicate<GameObject> match)
		{
			if (!go.activeInHierarchy)
				return null;
			if (match(go))
				return go;
			foreach (Transform child in go.transform.children)
			{
				GameObject found = FindActive(child.gameObject, match);
				if (found != null)
					return found;
			}
			return null;
		}

		internal static void CollectLive(GameObject go, List<MonoBehaviour> live)
		{
			if (!go.active)
				return;
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour m && m.enabledValue && m.awoken)
					live.Add(m);
			}
			foreach (Transform child in go.transform.children)
				CollectLive(child.gameObject, live);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		// Runs the coroutine to its next yield and works out when it resumes.
		static void Advance(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				coroutines.Remove(c);
				return;
			}
			c.resumeFrame = Time.frameCount + 1;
			c.resumeTime = -1;
			c.realtime = false;
			// A yielded Coroutine waits only one frame here, like any other value without its own
			// case below; in Unity the yielding coroutine waits until the nested one has finished.
			if (c.routine.Current is WaitForSeconds wait)
				c.resumeTime = Time.time + wait.seconds;
			else if (c.routine.Current is WaitForSecondsRealtime realtimeWait)
			{
				c.resumeTime = Time.realtimeSinceStartup + realtimeWait.seconds;
				c.realtime = true;
			}
		}

		internal static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c))
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(c);
					continue;
				}
				if (Time.frameCount < c.resumeFrame)
					continue;
				if (c.resumeTime >= 0 && (c.realtime ? Time.realtimeSinceStartup : Time.time) < c.resumeTime)
					continue;
				Advance(c);
			}
		}

		internal static void RunInvokes()
		{
			foreach (PendingInvoke i in invokes.ToArray())
			{
				if (i.due > Time.time || !invokes.Remove(i))
					continue;
				if (!i.owner.destroyed && i.owner.gameObject.activeInHierarchy)
					Call(i.owner, i.methodName);
			}
		}

		// Destroys what the load does not keep, builds the scene, then wakes what it built.
		internal static void Load(int buildIndex, bool keepNothing)
		{
			foreach (GameObject root in roots.ToArray())
			{
				if (keepNothing || !root.keepOnLoad)
					root.DestroyTree();
			}
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
			if (buildIndex < 0)
				return;
			if (!builders.ContainsKey(buildIndex))
				throw new ArgumentException("No scene is registered for build index " + buildIndex);
			loading = true;
			try
			{
				builders[buildIndex]();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject root in roots.ToArray())
				Awaken(root);
		}
	}
}

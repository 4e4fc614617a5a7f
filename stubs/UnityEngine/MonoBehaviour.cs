// Stand-in for the Unity engine (UnityEngine.MonoBehaviour): coroutines and Invoke, run by the
// frame loop; Awake, OnEnable, Start and Update are found by name, public or private.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Scene.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = Scene.FindMethod(GetType(), methodName, 1);
			IEnumerator routine = (IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, new object[] { value }, null);
			return Scene.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Scene.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);
		}

		public void Invoke(string methodName, float time)
		{
			Scene.invokes.Add(new Scene.PendingInvoke { owner = this, methodName = methodName, due = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Scene.invokes.RemoveAll(i => i.owner == this && i.methodName == methodName);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal int resumeFrame;
		internal float resumeTime = -1;
		internal bool realtime;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal float seconds;

		public WaitForSecondsRealtime(float time)
		{
			seconds = time;
		}
	}

	/// <summary>
	/// In this stub a WaitForEndOfFrame resumes the coroutine only on the next frame, like any
	/// other yield; in Unity it resumes at the end of the same frame.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}

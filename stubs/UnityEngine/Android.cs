// Stand-in for the Unity engine's Android bridge (UnityEngine.AndroidJavaClass, AndroidJavaObject),
// and through it for the ad bridge "org.roid.sharp.ILBridge": every call is logged; the video
// callback is remembered and a rewarded video, once played, sends that message to that object;
// getMediaFlag answers the one ad network it has (1); exit ends the run.
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : System.IDisposable
	{
		const string adBridge = "org.roid.sharp.ILBridge";
		const int adNetwork = 1;
		static string callbackObject;
		static string callbackMethod;
		protected string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Run(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)Run(methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Android: " + className + "." + fieldName);
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(className + "." + fieldName);
			return default(T);
		}

		object Run(string methodName, object[] args)
		{
			Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")");
			if (className != adBridge)
				return null;
			switch (methodName)
			{
			case "setVideoCompleteCallback":
				callbackObject = (string)args[0];
				callbackMethod = (string)args[1];
				break;
			case "mediaLoadReward":
				if (callbackObject != null)
				{
					string target = callbackObject, method = callbackMethod;
					// The video plays until the next frame, then reports that it was watched.
					FrameLoop.Later(() => GameObject.Find(target)?.SendMessage(method));
				}
				break;
			case "getMediaFlag":
				return adNetwork;
			case "exit":
				Application.Quit();
				break;
			}
			return null;
		}

		// There is no Java reference behind the stand-in, so nothing is released.
		public void Dispose()
		{
		}

		internal static void Reset()
		{
			callbackObject = null;
			callbackMethod = null;
		}

		public override string ToString()
		{
			return className;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

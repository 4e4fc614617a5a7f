// Stand-in for the Unity engine (UnityEngine.SceneManagement.SceneManager): a load destroys every
// object that DontDestroyOnLoad did not keep and builds the scene again with the host's builder.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Called during a frame, the load happens when that frame ends.
		public static void LoadScene(int sceneBuildIndex)
		{
			FrameLoop.LoadScene(sceneBuildIndex);
		}
	}
}

// Stand-in for the SleekRender post-processing settings (the renderer's): the vignette values that
// the scripts set; nothing is rendered.
namespace SleekRender
{
	public class SleekRenderSettings
	{
		public float vignetteBeginRadius;
		public bool vignetteEnabled;
		public UnityEngine.Color vignetteColor;
	}
}

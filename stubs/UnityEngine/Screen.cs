// Stand-in for the engine's Screen: the size the host set (1280x720 by default).
namespace UnityEngine
{
	public static class Screen
	{
		internal static int w = 1280, h = 720;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
	}
}

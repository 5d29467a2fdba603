// Stand-in for the Unity engine's Application and RuntimePlatform: the game's build is Android
// unless the host sets another platform.
namespace UnityEngine {
	public enum RuntimePlatform {
		Android,
		LinuxPlayer
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
	}
}

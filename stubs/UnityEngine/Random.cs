// Stand-in for the Unity engine's Random: only the integer Range that the scripts call.
namespace UnityEngine {
	public static class Random {

		// min is included, max is excluded.
		public static int Range(int min, int max) {
			return System.Random.Shared.Next(min, max);
		}
	}
}

// Stand-in for the Unity engine's MonoBehaviour: only the members that the scripts call.
using System;
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour {

		// Runs the routine to its end. An exception inside it is logged and ends that routine only, as the engine does.
		public void StartCoroutine(IEnumerator routine) {
			try {
				while(routine.MoveNext()) {
				}
			} catch(Exception e) {
				Debug.LogError(e);
			}
		}
	}
}

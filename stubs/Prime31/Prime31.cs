// Stand-in for the shared helpers of Prime31's plugins (not rebuilt): the GUI base class that
// StoreKitGUIManager derives from, and the helper that prints an object.
using UnityEngine;

namespace Prime31
{
	// An empty MonoBehaviour: StoreKitGUIManager adds nothing to it.
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}

	public static class Utils
	{
		// Prints the object with Debug.Log.
		public static void logObject(object obj)
		{
			Debug.Log(obj);
		}
	}
}

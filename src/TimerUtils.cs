using UnityEngine;
using System;

public class TimerUtils : MonoBehaviour {

	/**
	 * Sets a timer create a GameObject with TimerObject.
	 */
	public static TimerObject SetTimeout (float delay, Action cb) {

		// Each call creates its own GameObject, named with the delay. The returned TimerObject is
		// the only handle to it.
		GameObject timerObject = new GameObject ("TimerObject: " + delay.ToString() + " seconds");

		TimerObject timer = timerObject.AddComponent<TimerObject>();
		timer.SetTimeout(delay, cb);

		return timer;
	}

	/**
	 * Sets a GUITimer create a GameObject with TimerObject.
	 */
	public static TimerObject SetGUITimer ( Action cb) {
		
		// Each call creates a separate GameObject with its own TimerObject.
		GameObject timerObject = new GameObject ("TimerObject GUI Timer");
		
		TimerObject timer = timerObject.AddComponent<TimerObject>();
		timer.SetGUITimer(cb);
		
		return timer;
	}

}

using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Calls back once, after a delay or at the next OnGUI pass, then destroys its own GameObject.
/// </summary>
public class TimerObject : MonoBehaviour {

	private Action guiCallback;

	public void SetTimeout (float delay, Action cb) {
		StartCoroutine(DoTimeout(delay, cb));
	}

	public void SetGUITimer (Action cb) {
		guiCallback = cb;
	}

	private IEnumerator DoTimeout (float delay, Action cb) {
		yield return new WaitForSeconds(delay);
		cb();
		Destroy(gameObject);
	}

	private void OnGUI () {
		if(guiCallback == null) return;

		Action cb = guiCallback;
		guiCallback = null;
		cb();
		Destroy(gameObject);
	}
}

/*
 * Restarts the animator's shake state from its first frame on every Shake call.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class QTECamera : MonoBehaviour {
	private Animator	animator;

	void Awake () {
		animator = GetComponent<Animator>();
		
	}

	public void Shake () {
		animator.Play ("shake", -1, 0f);
		
	}
}

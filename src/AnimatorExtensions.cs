using UnityEngine;

public static class AnimatorExtensions {
	
	/// <summary>
	/// Moves the float parameter toward target by at most maxDelta.
	/// </summary>
	public static void MoveFloatTowards(this Animator animator, string name, float target, float maxDelta) {
		
		animator.SetFloat(name, Mathf.MoveTowards(animator.GetFloat(name), target, maxDelta));
	}
}

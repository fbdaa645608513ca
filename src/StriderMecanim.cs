/*
 * Copies the Strider's state into Animator parameters every frame. The speed and side speed floats
 * go through MoveFloatTowards with a step of Time.deltaTime times swiftness, and the jump flag is
 * set directly.
 */
using UnityEngine;

public class StriderMecanim : MonoBehaviour {
	
	private Animator animator;
	private Strider strider;
	public float swiftness;
	
	private void Awake() {
		
		animator = GetComponentInChildren<Animator>();
		
		if (!animator) {
			
			Debug.LogError("StriderMecanim: Animator not found. Disabling", gameObject);
			enabled = false;
		}
		
		// Both lookups run even if the first fails, so each missing component is logged.
		strider = GetComponent<Strider>();
		
		if (!strider) {
			
			Debug.LogError("StriderMecanim: Strider not found. Disabling", gameObject);
			enabled = false;
		}
	}
	
	// Update is called once per frame
	private void Update () {
	
		animator.MoveFloatTowards("speed", strider.state.forwardSpeed, Time.deltaTime * swiftness);
		animator.MoveFloatTowards("side speed", strider.state.sideSpeed, Time.deltaTime * swiftness);
		
		animator.SetBool("jump", strider.state.jump);
	}
}

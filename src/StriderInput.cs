/*
 * Feeds input to the Strider on the same object each frame: the vertical, horizontal and mouse X
 * axes, with Left Shift for run and Space for jump.
 */
using UnityEngine;

public class StriderInput : MonoBehaviour {
	
	private Strider strider;
	
	private void Awake() {
		
		strider = GetComponent<Strider>();
		
		if (!strider) {
			
			Debug.LogError("StriderInput: Strider not found. Disabling", gameObject);
			enabled = false;
		}
	}
	
	void Update () {
	
		strider.forwardAxis.Press(Input.GetAxis("Vertical"));
		strider.sideAxis.Press(Input.GetAxis("Horizontal"));
		strider.yawAxis.Press(Input.GetAxis("Mouse X"));
		
		strider.state.run = Input.GetKey(KeyCode.LeftShift);
		strider.state.jump = Input.GetKey(KeyCode.Space);
	}
}

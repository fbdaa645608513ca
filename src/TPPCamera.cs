/*
 * Follows a target from behind and above. Update changes pitch and distance from virtual axes
 * within their limits. LateUpdate then eases the rotation toward the target's yaw and places the
 * camera that far back from the target.
 */
using UnityEngine;

public class TPPCamera : MonoBehaviour {
	
	public Transform target;
	
	public float distance;
	public float minAngle;
	public float angle;
	public float height;
	public float damping;
	
	public float mouseSensivity;
	
	public VirtualAxis angleAxis, distanceAxis;
	
	public LayerMask collidingLayers;
	
	public float minDistance = 0.1f;
	public float maxDistance = 5;
	public float maxAngle = 30;
	

	void Update () {
		
		angle = Mathf.Clamp(angle - angleAxis.Value * mouseSensivity, minAngle, maxAngle);
		distance -= distanceAxis.Value;
		distance = Mathf.Clamp(distance, minDistance, maxDistance);
	}
	
	void LateUpdate() {
		
		var euler = new Vector3(angle, target.rotation.eulerAngles.y, 0); 
		
		//Move to euler rotation
		Quaternion newRot = Quaternion.Slerp(transform.rotation, Quaternion.Euler(euler), 5f * Time.deltaTime);
		
		var dist = distance;
		RaycastHit rcp;
		
		// The ray runs backward from the raised pivot along the camera's current facing. A hit on
		// a colliding layer pulls the camera to 0.1 in front of it, so geometry does not come
		// between.
		if (Physics.Raycast(target.position + Vector3.up * height, transform.forward * -1, out rcp, distance, collidingLayers)) {
			
			dist = rcp.distance - 0.1f;
		}
		
		//Move to target position
		Vector3 newPos = target.position + Vector3.up * height +  newRot * Vector3.forward * -dist;
		
		transform.position = newPos;
		transform.rotation = newRot;
	}
}

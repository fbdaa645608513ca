/*
 * Moves an object through a child CharacterController on each physics step. In Strategy mode it
 * heads for the first waypoint in a list and drops that waypoint when it arrives. In Direct mode
 * three virtual axes drive yaw, forward motion and sideways motion. Both modes write speeds into
 * state, which StriderInput and StriderMecanim share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Strider : MonoBehaviour {
	
	public enum StriderMode {
		Direct, Strategy
	}
	
	public List<Vector3> targetPositions;
	
	private CharacterController controller;
	
	[Serializable]
	public class Params {
		
		public float forwardMulti = 1f;
		public float backMutli = 1f;
		public float yawMulti;
		public float runMulti = 2.0f;
		public StriderMode mode;
		public bool rotate = true;
		public bool translate = true;
	}
	
	[Serializable]
	public class State {
		
		public float forwardSpeed;
		public float sideSpeed;
		public float yawSpeed;
		
		public bool run;
		public bool jump;
	}
	
	public VirtualAxis forwardAxis = new VirtualAxis();
	public VirtualAxis sideAxis = new VirtualAxis();
	public VirtualAxis yawAxis = new VirtualAxis();
	
	public Params conf = new Params();
	public State state;
	
	private void Awake() {
		
		controller = GetComponentInChildren<CharacterController>();
		
		if (!controller) {
			
			Debug.LogError("Strider: controller not found. Disabling", gameObject);
			enabled = false;
		}
	}
	
	private void FixedUpdate() {

		if (conf.mode == StriderMode.Strategy) {

			if (targetPositions.Count > 0) {
				
				var target = targetPositions[0];
				var dir = target - transform.position;
				// Reaching a waypoint uses up this step, so the next waypoint is steered toward
				// only on the following FixedUpdate.
				if (dir.magnitude < 0.01f) {
					
					targetPositions.RemoveAt(0);	
					return;
				}
				
				var targetRot = Quaternion.LookRotation(dir);
				
				var angle = targetRot.eulerAngles.y;
				// The heading difference is wrapped, so the clamp below turns the short way round.
				var dAng = NGUIMath.WrapAngle(angle - transform.eulerAngles.y);
					
				// Turning stops within 1 unit of the waypoint, and each step turns by at most
				// yawMulti degrees per second.
				if (conf.rotate && dir.magnitude > 1) {
					
					var r = conf.yawMulti * Time.fixedDeltaTime;
					transform.Rotate(0, Mathf.Clamp(dAng, -r, r), 0);	
				}
							
				
				if (conf.translate) {
					
					// Speed blends from forwardMulti when facing the waypoint to backMutli when it
					// is directly behind; at 90 degrees off it is their average.
					var speed = Mathf.Lerp(conf.forwardMulti, conf.backMutli, Mathf.Abs(dAng) / 180f);
					var vel = transform.InverseTransformDirection(dir.normalized * speed);
					// The step is capped at the remaining distance so the mover does not
					// overshoot; SimpleMove with zero velocity then applies the controller's
					// gravity.
					controller.Move(dir.normalized * Mathf.Min(dir.magnitude, Time.fixedDeltaTime * speed));
					controller.SimpleMove(Vector3.zero);
					
					state.forwardSpeed = vel.z;
					state.sideSpeed = vel.x;
				}
				
				
			}
			else {
				
				state.forwardSpeed = 0;
				state.sideSpeed = 0;
			}
		}
		else {
			
		
			//Calculate yaw speed
			state.yawSpeed = yawAxis.Value * conf.yawMulti * Time.fixedDeltaTime;
			
			
			//Apply rotation
			if (conf.rotate) {
				
				transform.Rotate(0, state.yawSpeed, 0);
			}
			
			
			//Calculate thrusts
			state.forwardSpeed = forwardAxis.Value * (forwardAxis.Value > 0 ? conf.forwardMulti : conf.backMutli);
			// Strafing uses the mean of the forward and back multipliers.
			state.sideSpeed = sideAxis.Value * (conf.forwardMulti + conf.backMutli) / 2;
			
			if (state.run) {
				
				state.forwardSpeed *= conf.runMulti;
				state.sideSpeed *= conf.runMulti;
			}
			
			
			//Apply translation
			if (conf.translate) {
				
				controller.Move(transform.TransformDirection(new Vector3(state.sideSpeed, 0, state.forwardSpeed)) * Time.fixedDeltaTime);	
				controller.SimpleMove(Vector3.zero);
			}
		}
	}
}

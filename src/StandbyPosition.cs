/*
 * Stores a game position and a standby position, in local or world space depending on local, and
 * moves the object between them. StandbyOthers sends every other instance found to standby while
 * this one takes its game position.
 */
using UnityEngine;

public class StandbyPosition : MonoBehaviour {
	
	public Vector3 gamePosition, standbyPosition;
	public bool local;
	
	private void Awake() {
		
		// Moves to the stored game position on load, so an unset gamePosition sends the object to
		// the zero vector.
		GotoGamePosition();
	}
	
	
	private void Update() {
	
	}
	
	public void CatchGamePosition() {
		
		if (local) gamePosition = transform.localPosition;
		else gamePosition = transform.position;
	}

	public void CatchStandbyPosition() {
		
		if (local) standbyPosition = transform.localPosition;
		else standbyPosition = transform.position;
	}

	public void GotoStandbyPosition() {
		
		if (local) transform.localPosition = standbyPosition;
		else transform.position = standbyPosition;
	}

	public void GotoGamePosition() {
		
		if (local) transform.localPosition = gamePosition;
		else transform.position = gamePosition;
	}
	
	public void StandbyOthers() {
		
		var others = (StandbyPosition[]) GameObject.FindObjectsOfType(typeof(StandbyPosition));
		
		foreach (var o in others) {
			
			if (o != this) {
				
				o.GotoStandbyPosition();
			}
			else {
				
				o.GotoGamePosition();
			}
		}
	}
}

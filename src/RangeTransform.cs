/*
 * Maps a value linearly from one range to another and back.
 */
using UnityEngine;

public class RangeTransform {
	
	public float fromMin, fromMax, toMin, toMax;
	
	public RangeTransform(float fromMin, float fromMax, float toMin = 0, float toMax = 1) {
		this.fromMin = fromMin;
		this.fromMax = fromMax;
		this.toMin = toMin;
		this.toMax = toMax;
	}
	
	public float To(float value) {
		
		return To(value, fromMin, fromMax, toMin, toMax);
	}
	
	public float From(float value) {
		
		return To(value, toMin, toMax, fromMin, fromMax);
	}
	
	public static float To(float value, float fromMin, float fromMax, float toMin, float toMax) {
		
		// Mathf.Lerp clamps the fraction to 0..1, so the result stays inside the target range; 5
		// from 0..10 onto 0..1 gives 0.5, and 15 gives 1.
		return Mathf.Lerp(toMin, toMax, (value - fromMin) / (fromMax - fromMin));
	}
	
}

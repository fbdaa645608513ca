/*
 * Changes Time.timeScale smoothly: iTween interpolates from the current scale to the target and
 * calls SetTimeScale with each value.
 */
using System.Linq;
using UnityEngine;
using System.Collections;

public class SpeedManager : Singleton<SpeedManager> {

	public static void TweenSpeedTo(float newTimeScale, float duration = 0.5f) {
		Instance.tweenSpeedTo(newTimeScale, duration);
	}

	public static void SpeedUp(float percent01 = 0.1f) {
		
		// Each step multiplies the current scale, so SpeedUp(0.1) at 1.0 aims for 1.1 over 0.1
		// seconds. The percentage is clamped to 0..1, so SpeedDown(1) targets zero.
		TweenSpeedTo(Time.timeScale * (1f + Mathf.Clamp01(percent01)), 0.1f);
	}

	public static void SpeedDown(float percent01 = 0.1f) {

		TweenSpeedTo(Time.timeScale * (1f - Mathf.Clamp01(percent01)), 0.1f);
	}

	void tweenSpeedTo(float newTimeScale, float duration = 0.5f) {

		if (Time.timeScale == newTimeScale) {

			return;
		}  

		Debug.Log("Tweening game speed to " + newTimeScale + "\n");

		Hashtable iTweenHash = new Hashtable();

		iTweenHash.Add("from", Time.timeScale);
		iTweenHash.Add("to", newTimeScale);
		iTweenHash.Add("time", duration);
		iTweenHash.Add("onupdate", "SetTimeScale");

		//iTween calls the SetTimeScale() function many times, and passes the argument "value"
		//as the interpolated value.
		iTween.ValueTo(this.gameObject, iTweenHash);

	}

	void SetTimeScale(float value) {
		Time.timeScale = value;
	}

}

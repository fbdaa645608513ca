// Stand-in for iTween, the tweening library that SpeedManager calls: only ValueTo, with "from", "to",
// "time" and "onupdate". It is outside code and is not part of this project.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	float from, to, time, elapsed;
	string onupdate;

	/// <summary>
	/// Each frame sends onupdate the value moved from "from" to "to" over "time" seconds of unscaled
	/// time, ending exactly on "to", and then stops.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args) {

		var tween = target.AddComponent<iTween>();
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.time = Convert.ToSingle(args["time"]);
		tween.onupdate = (string) args["onupdate"];
	}

	void Update() {

		elapsed += Time.unscaledDeltaTime;
		var done = elapsed >= time;
		SendMessage(onupdate, done ? to : Mathf.Lerp(from, to, elapsed / time), SendMessageOptions.DontRequireReceiver);

		if (done) {
			Destroy(this);
		}
	}
}

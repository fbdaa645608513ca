/*
 * Raises the Tick event once per frame from Update for the handlers subscribed to it.
 */
using System;
using UnityEngine;

public class Ticker : Singleton<Ticker> {

	public event Action Tick = () => { };

	private void Update() {

		if (Tick != null) Tick();
	}
}

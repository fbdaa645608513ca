using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TimerManager : Singleton<TimerManager> {
	
	List<Timer> timers = new List<Timer>();
	
	void Update () {
		
		// Only running timers advance, and stopped ones stay registered. The loop runs over a copy,
		// so a callback may register or unregister timers.
		foreach (var t in timers.Where(t => t != null && t.Running).ToList()) {
			
			t.Update(Time.deltaTime);
		}
	}
	
	public void RegisterTimer(Timer timerToAdd) {
        // Duplicates are ignored, so a timer advances at most once per frame.
        if (timerToAdd != null && !timers.Contains(timerToAdd)) {
            timers.Add(timerToAdd);
        }
    }
    
    public void UnregisterTimer(Timer timerToRemove) {
        
        if (timerToRemove != null) {
            
            timers.Remove(timerToRemove);
        }
    }
}

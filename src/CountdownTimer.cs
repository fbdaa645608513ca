/*
 * Runs a Timer that counts down: the count starts at the repeat count, each tick lowers it by one,
 * and a non-endless timer completes once the count reaches zero or below.
 */
using UnityEngine;

public class CountdownTimer : Timer {
    
    public CountdownTimer(float delay, int repeatCount = 0)
        : base(delay, repeatCount) {
            
        currentCount = repeatCount;
    }

    protected override void TickCurrentCount() {
        currentCount--;
    }

    protected override bool isCompleted(int count) {
        return count <= 0;
    }

    public override void Reset() {

        timeMiliSum = 0;
        currentCount = repeatCount;
        NotifyTick();
    }
    

    public override void Reset(float delay, int repeatCount = 0) {
        
    	Init(delay, repeatCount);
        currentCount = repeatCount;
        NotifyTick();
    }
    
}

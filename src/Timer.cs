/*
 * Fires TickTimeEvent whenever a running timer's accumulated time reaches delay. Once the repeat
 * count is reached, a timer that is not endless raises CompleteEvent and stops. Each instance
 * registers with TimerManager when it is built, and TimerManager updates only running timers, so
 * Start must be called first. Disable and Enable remove the timer from TimerManager and add it
 * back.
 */
using System;
using UnityEngine;

public class Timer {

    public delegate void TickTime(float currentTickTime);

    public event TickTime TickTimeEvent = (a) => {};
    public event Action CompleteEvent = () => {};

    public bool IsEndless;

    protected float timeMiliSum;
    protected int currentCount;
    protected int repeatCount;
    protected bool running;

    private float delay;


    public Timer(float delay, int repeatCount = 0) {
        // Reset is virtual, so a subclass's override runs here before the subclass's own
        // constructor body.
        Reset(delay, repeatCount);
        TimerManager.Instance.RegisterTimer(this);
    }

    public float Delay {
        get {
            return delay;
        }
    }
    
    public int CurrentCount {
        get {
            return currentCount;
        }
    }
    public int RepeatCount {
        get {
            return repeatCount;
        }
    }

    public bool Running {
        get {
            return running;
        }
    }
    
    public float CurrentTickTime {
        get {
            return currentCount * delay;
        }
    }
    
    public void Start() {
    	running = true;
        NotifyTick();
    }
    
    public void Stop() {
    	running = false;
    	NotifyTick();
    }
    
    protected void Init(float delay, int repeatCount = 0) {

        if (repeatCount < 0) {

            Debug.LogWarning("Repeat count can be only positive value!");
            // A negative count is made positive, so -3 acts as 3; a count of zero makes the timer
            // endless.
            repeatCount = -repeatCount;
        }
        this.delay = delay;
        this.repeatCount = repeatCount;
        IsEndless = repeatCount == 0;
    }

    public virtual void Reset() {

        timeMiliSum = 0;
        currentCount = 0;
        NotifyTick();
    }
    
    public virtual void Reset(float delay, int repeatCount = 0) {
        
    	Init(delay, repeatCount);
        Reset();
    }
    
    public void Update(float deltaTime) {

        // Time is added up in milliseconds, so delay is in milliseconds too: a delay of 500 ticks
        // about every half second.
        timeMiliSum += SecondToMiliseconds(deltaTime);
        if (isReadyToTick(timeMiliSum)) {

            Tick();
            // The overshoot is carried over but capped at one delay, so at most one tick fires per
            // Update even after a long frame. With delay 100 and 350 accumulated, it ticks once
            // and keeps 100.
            timeMiliSum = Mathf.Clamp(timeMiliSum - delay, 0, delay);
        }
    }

    protected float SecondToMiliseconds(float seconds) {
        return seconds * 1000;
    }

    private bool isReadyToTick(float time) {
        return time >= delay;
    }

    private void Tick() {
        
        TickCurrentCount();
        NotifyTick();
        
        if (!IsEndless && isCompleted(currentCount)) {
            Complete();
        }
    }

    protected virtual void TickCurrentCount() {
        currentCount++;
    }

    protected virtual bool isCompleted(int count) {
        return count >= repeatCount;
    }

    protected void NotifyTick() {
        TickTimeEvent(CurrentTickTime);
    }
    
    private void Complete() {
    	
    	Stop();
        CompleteEvent();
    }
    
    public void Disable() {
    	TimerManager.Instance.UnregisterTimer(this);
    }
    
    public void Enable() {
    	TimerManager.Instance.RegisterTimer(this);
    }
    
}

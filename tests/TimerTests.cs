/*
 * Drives Timer, CountdownTimer and Ticker through simulated 0.02 s frames. It checks tick values
 * and counts, completion, the limit of one tick per frame, and the Start, Stop, Disable, Enable
 * and Reset controls.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TimerTests : EngineTest {

	[Fact]
	public void TimerTicksEachDelayOfFrameTimeThenCompletes() {
		var ticks = new List<float>();
		var completed = 0;
		// Delay 100 with 3 repeats, so each tick comes 5 frames after the last. The tick value
		// starts at 0 and rises by 100 per tick, and the last value comes again at completion,
		// giving five entries after 15 frames. The other timer still reaching 3 shows the timer
		// started during completion did not cut its update short.
		var timer = new Timer(100, 3);
		timer.TickTimeEvent += t => ticks.Add(t);
		timer.CompleteEvent += () => completed++;
		// A callback that registers a timer must not stop the others' update that frame.
		timer.CompleteEvent += () => new Timer(100).Start();
		var other = new Timer(100);

		timer.Start();
		other.Start();
		Frames(4);
		Assert.Equal(new List<float> { 0 }, ticks);
		Frames(11);
		Assert.Equal(new List<float> { 0, 100, 200, 300, 300 }, ticks);
		Assert.Equal(1, completed);
		Assert.Equal(3, other.CurrentCount);
		Assert.False(timer.Running);
		Frames(10);
		Assert.Equal(3, timer.CurrentCount);
	}

	[Fact]
	public void CountdownTimerCountsDownAndCompletesAtZero() {
		var counts = new List<int>();
		var completed = 0;
		var timer = new CountdownTimer(100, 3);
		timer.TickTimeEvent += t => counts.Add(timer.CurrentCount);
		timer.CompleteEvent += () => completed++;

		timer.Start();
		Frames(15);
		// The count runs 3, 2, 1, 0, and 0 comes once more at completion.
		Assert.Equal(new List<int> { 3, 2, 1, 0, 0 }, counts);
		Assert.Equal(1, completed);
	}

	[Fact]
	public void TickerFiresOnceAFrame() {
		var ticks = 0;
		Ticker.Instance.Tick += () => ticks++;
		Frames(3);
		Assert.Equal(3, ticks);
	}

	[Fact]
	public void TimerTicksAtMostOnceAFrameAndEndlessNeverCompletes() {
		var completed = 0;
		var timer = new Timer(100);
		timer.CompleteEvent += () => completed++;
		timer.Start();

		// A 0.25 s frame still adds only one tick. Later frames then catch up one tick each, so
		// after 1.27 s in total the count is 12, and a timer with no repeat count never completes.
		Host.Frame(0.25f);
		Assert.Equal(1, timer.CurrentCount);
		Host.Frame(0.02f);
		Assert.Equal(2, timer.CurrentCount);
		Frames(50);
		Assert.Equal(12, timer.CurrentCount);
		Assert.True(timer.Running);
		Assert.Equal(0, completed);
	}

	[Fact]
	public void StopResetDisableAndEnableControlTheTimer() {
		// Stopping after five frames (one tick) freezes the count. Disable pauses a started timer
		// and Enable resumes it, with the second Enable adding nothing; Reset sets the count back
		// to 0.
		var timer = new Timer(100, 10);
		timer.Start();
		Frames(5);
		timer.Stop();
		Frames(10);
		Assert.Equal(1, timer.CurrentCount);

		timer.Start();
		timer.Disable();
		Frames(10);
		Assert.Equal(1, timer.CurrentCount);
		timer.Enable();
		timer.Enable();
		Frames(5);
		Assert.Equal(2, timer.CurrentCount);

		timer.Reset();
		Assert.Equal(0, timer.CurrentCount);
	}

	[Fact]
	public void NegativeRepeatCountIsFlippedWithAWarning() {
		// A negative repeat count is made positive and a warning is logged.
		var timer = new Timer(100, -3);
		Assert.Equal(3, timer.RepeatCount);
		Assert.False(timer.IsEndless);
		Assert.Contains("Warning: Repeat count can be only positive value!", Log);
	}
}

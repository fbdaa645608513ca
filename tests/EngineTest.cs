using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene and reads what the scripts logged.
/// </summary>
public abstract class EngineTest : IDisposable {

	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected EngineTest() {
		Host.Reset();
		Console.SetOut(log);
	}

	public void Dispose() {
		Console.SetOut(console);
	}

	protected string Log {
		get { return log.ToString(); }
	}

	protected static void Frames(int count, float seconds = 0.02f) {
		for (var i = 0; i < count; i++) {
			Host.Frame(seconds);
		}
	}

	protected static T Add<T>(string name) where T : Component {
		return new GameObject(name).AddComponent<T>();
	}

	protected static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
	}
}

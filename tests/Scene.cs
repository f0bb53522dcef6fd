using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, which it builds the way an editor scene would hold it.
/// </summary>
public abstract class Scene : IDisposable {
	protected Scene() {
		Engine.Reset();
		UnityEngine.Random.seed = 1;
	}

	public void Dispose() { Engine.Reset(); }

	protected static void Run(float seconds) {
		for(int i = 0; i < Math.Round(seconds * 60); ++i) Engine.Frame(1 / 60f);
	}

	// What the engine stand-in and the scripts print while the action runs.
	protected static string Output(Action action) {
		var old = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(old); }
		return output.ToString();
	}

	protected static GameObject Thing(string name, Vector3 position) {
		var thing = new GameObject(name);
		thing.transform.position = position;
		return thing;
	}

	// A main camera 10 above the origin, looking straight down.
	protected static Camera MainCamera() {
		var camera = Thing("Main Camera", new Vector3(0, 10, 0));
		camera.tag = "MainCamera";
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		return camera.AddComponent<Camera>();
	}
}

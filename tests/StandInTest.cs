using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's engine state is static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with a prefs file of its own.
/// </summary>
public abstract class StandInTest : IDisposable {
	private readonly string itsPrefsPath = Path.GetTempFileName();

	protected StandInTest (){
		FrameStepper.Clear();
		PlayerPrefs.path = itsPrefsPath;
		Application.quitRequested = Application.isEditor = false;
	}

	/// <summary>
	/// Steps frames of 1/30 s for theSeconds, with theButtons down in the first frame only.
	/// </summary>
	protected static void  Run (float theSeconds, params string[] theButtons){
		FrameStepper.Step(1 / 30f, theButtons);
		for (var theFrame = 1; theFrame < Math.Round(theSeconds * 30); theFrame++) {
			FrameStepper.Step(1 / 30f);
		}
	}

	protected static GameScene  NewScene (){
		return GameScene.Build(Path.Combine(AppContext.BaseDirectory, "Help"));
	}

	/// <summary>
	/// The low digit that no panel shows.
	/// </summary>
	protected static string  Missing (GameScene theScene){
		var thePanels = theScene.ReadPanels();
		return "0123456789".First(theDigit => !thePanels.Any(thePair => thePair.EndsWith(theDigit))).ToString();
	}

	public void  Dispose (){
		File.Delete(itsPrefsPath);
	}
}

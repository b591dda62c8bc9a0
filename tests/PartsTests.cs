/*
 * Checks single parts rather than whole games: the volume and loop audio scripts on bare objects,
 * the counters of a built scene, and the GUI matrix. Each test adds its objects and then runs
 * frames, so the scripts wake and start before the test calls them directly.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The audio scripts as a script of the game would call them, and the parts that the game's view
/// rests on.
/// </summary>
public class PartsTests : StandInTest {

	[Fact]
	public void  AudioVolumeManagerKeepsItsPositionOnACurveFromPrefsOrTheDefault (){
		PlayerPrefs.SetInt("Volume", 500);
		var theManager = new GameObject("Volume").AddComponent<AudioVolumeManager>();
		theManager.itsPrefsKey = "Volume";
		Run(0.1f);
		// Position 500 from prefs gives about 0.0905; further down, 0 gives 0 and 2000 gives 1,
		// which is saved as 1000.
		Assert.Equal(0.0905f, AudioListener.volume, 0.0005f);
		Assert.Equal(500, theManager.LinearToPosition(AudioListener.volume));
		theManager.SetVolumePosition(0);
		Assert.Equal(0, AudioListener.volume);
		theManager.SetVolumePosition(2000);
		Assert.Equal(1, AudioListener.volume, 0.0001f);
		theManager.SavePrefs();
		Assert.Equal(1000, PlayerPrefs.GetInt("Volume", 0));
		var theDefaulted = new GameObject("Default").AddComponent<AudioVolumeManager>();
		theDefaulted.itsPrefsKey = "";
		theDefaulted.itsDefaultPosition = -20;
		Run(0.1f);
		// An empty key and a default of -20 read back as position 0.
		Assert.Equal(0, theDefaulted.RefVolumePosition());
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void  LoopAudioFadesInAndOutAndBackIn (){
		var theObject = new GameObject("Music");
		var theSource = theObject.AddComponent<AudioSource>();
		theSource.volume = 0.8f;
		var theLoop = theObject.AddComponent<LoopAudio>();
		Run(0.1f);
		theLoop.PlayAudio(2);
		Run(1);
		Assert.True(theSource.isPlaying);
		// Halfway through a 2 s fade-in, the 0.8 volume is about 0.4.
		Assert.Equal(0.4f, theSource.volume, 0.02f);
		theLoop.StopAudio(0);
		// Run(0) still steps one frame, since Run always takes its first step.
		Run(0);
		Assert.False(theSource.isPlaying);
		theLoop.PlayAudio(0);
		Assert.Equal(0.8f, theSource.volume);
		theLoop.StopAudio(2);
		Run(1);
		theLoop.PlayAudio(1);
		Run(0.25f);
		Assert.True(theSource.isPlaying);
		Assert.Equal(0.6f, theSource.volume, 0.02f);
	}

	[Fact]
	public void  ProgressBlinksBetweenTheValueAndTheOneBeforeAndCountersShowTheirDigits (){
		var theScene = NewScene();
		Run(0.1f);
		theScene.itsMaster.itsProgressCounter.SetValue(3);
		Assert.Equal(3, theScene.ReadProgress());
		// After 0.15 s the blink shows the value before, 2.
		Run(0.15f);
		Assert.Equal(2, theScene.ReadProgress());
		Run(0.125f);
		Assert.Equal(3, theScene.ReadProgress());
		Run(0.07f);
		theScene.itsMaster.itsProgressCounter.SetValue(4);
		Run(0.1f);
		Assert.Equal(4, theScene.ReadProgress());
		theScene.itsMaster.itsProgressCounter.StopBlink();
		Run(0.5f);
		Assert.Equal(4, theScene.ReadProgress());
		theScene.itsMaster.itsGameCounter.SetValue(4071);
		Assert.Equal(4071, GameScene.ReadCounter(theScene.itsMaster.itsGameCounter));
	}

	[Fact]
	public void  GuiMatrixScalesTheLayoutToTheScreenTurnsAndMovesIt (){
		// 1280 by 960 is twice 640 by 480, so scale 2 gives 4 on both axes, and a 90 degree turn
		// puts -4 at [0, 1] and 4 at [1, 0]. The size is restored before any assert, so a failure
		// still leaves it as other tests expect.
		Screen.width = 1280;
		Screen.height = 960;
		var theMatrix = ScreenManager.GetGuiMatrix(new Vector2(10, 20), 2, 90);
		Screen.width = 640;
		Screen.height = 480;
		Assert.Equal(0, theMatrix[0, 0], 0.0001f);
		Assert.Equal(-4, theMatrix[0, 1], 0.0001f);
		Assert.Equal(4, theMatrix[1, 0], 0.0001f);
		Assert.Equal(10, theMatrix[0, 3]);
		Assert.Equal(20, theMatrix[1, 3]);
	}
}

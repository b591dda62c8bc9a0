/*
 * Plays whole games on the example scene, stepping frames with Run and checking what the scene
 * shows: counters, progress, panels, view lines, sounds played and saved prefs. Each test's scene
 * is built in its constructor, after the base constructor has emptied the stepper and given the
 * test its own prefs file, so only that scene's objects are stepped. Most tests first run a frame
 * with no buttons so the scripts wake and start before any key, while the launch test presses
 * Start in the very first frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs, played on the example's scene as the terminal player joins it.
/// </summary>
public class GameTests : StandInTest {
	private readonly GameScene itsScene;

	public GameTests (){
		itsScene = NewScene();
	}

	private int  TimeShown => GameScene.ReadCounter(itsScene.itsMaster.itsGameCounter);
	private int  RecordShown => GameScene.ReadCounter(itsScene.itsMaster.itsGameHighScore);
	/// <summary>
	/// Throws if no clip has been played yet, as Last does on an empty list.
	/// </summary>
	private string  LastSound => itsScene.itsMaster.audio.oneShots.Last().name;

	/// <summary>
	/// Presses Start and runs 1.1 s of frames. It then plays ten rounds, each of theThinkSeconds of
	/// frames followed by the digit that Missing finds, and ends with 1.2 s more.
	/// </summary>
	private void  PlayGame (float theThinkSeconds){
		Run(0.1f, "Start");
		Run(1.1f);
		for (var theRound = 0; theRound < 10; theRound++) {
			Run(theThinkSeconds);
			Run(0.6f, "Digit" + Missing(itsScene));
		}
		Run(1.2f);
	}

	[Fact]
	public void  LaunchShowsTheSavedRecordAndIgnoresAKeyInTheFirstFrame (){
		// Saved before the first frame, so the scripts find it when they start.
		PlayerPrefs.SetInt("UserPrefs_HighScore", 321);
		Run(1, "Start");
		var theLines = itsScene.View().Split('\n');
		Assert.Equal("タイム 9999    記録 0321", theLines[0]);
		Assert.Equal("[space]→スタート　[h]→ヘルプ　[esc]→終了", theLines[7]);
		Assert.Equal("", theLines[8]);
	}

	[Fact]
	public void  AGameOfTenRoundsSetsTheRecordOnlyWhenFaster (){
		Run(0.1f);
		PlayGame(0.2f);
		Assert.Equal("end", LastSound);
		Assert.Equal(10, itsScene.ReadProgress());
		Assert.InRange(TimeShown, 10, 60);
		Assert.Equal(TimeShown, RecordShown);
		Assert.Equal(RecordShown, PlayerPrefs.GetInt("UserPrefs_HighScore", 9999));
		Assert.True(itsScene.itsMaster.itsGuide1.enabled);
		var theRecord = RecordShown;
		// A longer think time makes the second game slower, so the record must stay as it was.
		PlayGame(0.5f);
		Assert.True(theRecord < TimeShown);
		Assert.Equal(theRecord, RecordShown);
		Assert.Equal(theRecord, PlayerPrefs.GetInt("UserPrefs_HighScore", 9999));
	}

	[Fact]
	public void  AWrongDigitLeavesItsPanelForASecondOnTheClockThenReshuffles (){
		Run(0.1f);
		Run(0.1f, "Start");
		Run(1.1f);
		// This is the panel at index 3; its second character is its low digit, which is shown on a
		// panel and so is a wrong answer.
		var thePanel = itsScene.ReadPanels()[3];
		var theTime = TimeShown;
		Run(0.1f, "Digit" + thePanel[1]);
		Assert.Equal("out", LastSound);
		// Only the panel holding the wrong digit stays filled.
		Assert.Equal(new[] { "", "", "", thePanel, "", "", "", "", "" }, itsScene.ReadPanels());
		Run(1);
		Assert.InRange(TimeShown, theTime + 10, theTime + 12);
		Assert.All(itsScene.ReadPanels(), thePair => Assert.Equal(2, thePair.Length));
		Assert.InRange(itsScene.ReadProgress(), 0, 1);
	}

	[Fact]
	public void  StopInARoundAbortsTheGame (){
		Run(0.1f);
		Run(0.1f, "Start");
		Run(1.1f);
		Run(0.2f, "Stop");
		Assert.Equal("abort", LastSound);
		Assert.All(itsScene.ReadPanels(), Assert.Empty);
		Assert.Equal(9999, TimeShown);
		Assert.True(itsScene.itsMaster.itsGuide1.enabled);
		Assert.False(itsScene.itsMaster.itsGuide2.enabled);
	}

	[Fact]
	public void  HelpTurnsPagesAndStopClosesItWithoutQuitting (){
		var thePages = itsScene.itsGuiDisplay.itsHelpTexts;
		Run(0.1f);
		Run(0.1f, "Help");
		// Page 1 draws its text and then the sample texture; Digit3 jumps to page 3, index 2,
		// which draws no texture.
		Assert.Equal(thePages[0].text, GUI.drawn[0]);
		Assert.IsType<Texture2D>(GUI.drawn[1]);
		Assert.Contains("1/4", GUI.drawn);
		Run(0.1f, "Digit3");
		Assert.Equal(thePages[2].text, GUI.drawn[0]);
		Assert.DoesNotContain(GUI.drawn, theDrawn => theDrawn is Texture2D);
		Run(0.1f, "Stop");
		Assert.False(itsScene.itsGuiDisplay.itsBackdrop.enabled);
		Assert.False(Application.quitRequested);
		Run(0.1f, "Start");
		Assert.True(itsScene.itsMaster.itsGuide2.enabled);
	}

	[Fact]
	public void  StopAtReadyQuitsOrShowsTheEndedMessageInTheEditor (){
		Run(0.1f);
		Run(0.2f, "Stop");
		Assert.True(Application.quitRequested);
		// Empties the stepper so the first scene's objects stop being stepped before a second
		// scene is built with isEditor set.
		FrameStepper.Clear();
		Application.quitRequested = false;
		Application.isEditor = true;
		var theScene = NewScene();
		Run(0.1f);
		Run(0.2f, "Stop");
		Assert.False(Application.quitRequested);
		Assert.True(theScene.itsGuiDisplay.itsBackdrop.enabled);
		Assert.Contains("終了しました。\nウインドウを閉じてください。", GUI.drawn);
	}

	[Fact]
	public void  AFrameWithVoidDownIsIgnoredInEveryPhase (){
		Run(0.1f);
		Run(0.1f, "Void", "Start");
		Run(0.1f, "Void", "Help");
		Assert.False(itsScene.itsMaster.itsGuide2.enabled);
		Assert.False(itsScene.itsGuiDisplay.itsBackdrop.enabled);
		Run(0.1f, "Help");
		Run(0.1f, "Void", "Stop");
		Assert.True(itsScene.itsGuiDisplay.itsBackdrop.enabled);
		Run(0.1f, "Stop");
		Run(0.1f, "Start");
		Run(1.1f);
		var thePanels = itsScene.ReadPanels();
		// Every key here comes with Void, so the panels stay as read and no sound at all is
		// recorded.
		Run(0.1f, "Void", "Digit" + Missing(itsScene));
		Run(0.1f, "Void", "Stop");
		Assert.Equal(thePanels, itsScene.ReadPanels());
		Assert.Empty(itsScene.itsMaster.audio.oneShots);
	}
}

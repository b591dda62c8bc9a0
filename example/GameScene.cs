// The Unity player's part: the scene that the game's scripts expect, and its view as text.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Build wires up the components that the game's scripts expect. Each new GameObject joins the
/// frame stepper's scene, so these components are woken and started by the next FrameStepper.Step,
/// and the Read methods then report what those scripts have set.
/// </summary>
public class GameScene {
	public GameMasterController itsMaster;
	public GuiDisplay itsGuiDisplay;

	public static GameScene  Build (string theHelpFolder){
		var theMasterObject = new GameObject("GameMaster");
		var theMaster = theMasterObject.AddComponent<GameMasterController>();
		theMasterObject.AddComponent<AudioSource>();
		var theGuiDisplay = theMasterObject.AddComponent<GuiDisplay>();
		// Nine panels sit at indices 0 to 8; View slices the panel strings into three rows of
		// three, so it needs all nine.
		theMaster.itsGamePanels = new Transform[9];
		for (var theIndex = 0; theIndex < 9; theIndex++) {
			var thePanel = new GameObject("Panel" + (theIndex + 1));
			thePanel.AddComponent<GamePanelController>();
			theMaster.itsGamePanels[theIndex] = thePanel.transform;
		}
		// The high digit sits on the left of a panel, the low digit on the right.
		theMaster.itsGameDigitsH = Digits(-0.25f);
		// Each call makes ten hidden digits named "0" to "9"; x is set before the first frame so
		// that GameDigitController.Awake keeps it as the digit's place on any panel.
		theMaster.itsGameDigitsL = Digits(0.25f);
		var theProgressObject = NewRenderer("ProgressCounter", true).gameObject;
		theProgressObject.AddComponent<UvOffset>();
		theMaster.itsProgressCounter = theProgressObject.AddComponent<ProgressCounterController>();
		theMaster.itsGameCounter = Counter("GameCounter");
		theMaster.itsGameHighScore = Counter("GameHighScore");
		theMaster.itsGuide1 = NewRenderer("Guide1", false);
		theMaster.itsGuide2 = NewRenderer("Guide2", false);
		theGuiDisplay.itsBackdrop = NewRenderer("Backdrop", false);
		theMaster.itsHitSoundClip = new AudioClip { name = "hit" };
		theMaster.itsOutSoundClip = new AudioClip { name = "out" };
		theMaster.itsEndSoundClip = new AudioClip { name = "end" };
		theMaster.itsAbortSoundClip = new AudioClip { name = "abort" };
		theMaster.itsHitSoundVolume = theMaster.itsOutSoundVolume = theMaster.itsEndSoundVolume = theMaster.itsAbortSoundVolume = 1;
		// Reads Help1.txt to Help4.txt; a missing file makes File.ReadAllText throw, so Build
		// fails.
		theGuiDisplay.itsHelpTexts = Enumerable.Range(1, 4).Select(thePage => new TextAsset(File.ReadAllText(Path.Combine(theHelpFolder, "Help" + thePage + ".txt")))).ToArray();
		// A blank placeholder for the sample picture.
		theGuiDisplay.itsHelpSamplePicture = new Texture2D(480, 240);
		theGuiDisplay.itsHelpTextStyle = theGuiDisplay.itsHelpGuideLtStyle = theGuiDisplay.itsHelpGuideRtStyle = theGuiDisplay.itsEndedStyle = new GUIStyle();
		return new GameScene { itsMaster = theMaster, itsGuiDisplay = theGuiDisplay };
	}

	private static Renderer  NewRenderer (string theName, bool theShown){
		var theRenderer = new GameObject(theName).AddComponent<Renderer>();
		theRenderer.enabled = theShown;
		return theRenderer;
	}

	private static GameDigitController[]  Digits (float theX){
		return Enumerable.Range(0, 10).Select(theDigit => {
			var theRenderer = NewRenderer(theDigit.ToString(), false);
			theRenderer.transform.localPosition = new Vector3(theX, 0, 0);
			return theRenderer.gameObject.AddComponent<GameDigitController>();
		}).ToArray();
	}

	private static GameCounterController  Counter (string theName){
		var theCounter = new GameObject(theName).AddComponent<GameCounterController>();
		theCounter.itsDigitCells = Enumerable.Range(0, 4).Select(theIndex => NewRenderer(theName + theIndex, true).gameObject.AddComponent<UvOffset>()).ToArray();
		return theCounter;
	}

	/// <summary>
	/// Reads a counter back from its cells' texture offsets, ones first.
	/// </summary>
	public static int  ReadCounter (GameCounterController theCounter){
		// Cell i holds one digit per -0.1 of offset, weighted by 10 to the i: offsets -0.1, -0.7,
		// 0 and -0.4 give 1 + 70 + 0 + 4000 = 4071.
		return theCounter.itsDigitCells.Select((theCell, theIndex) => Mathf.RoundToInt(-theCell.renderer.material.mainTextureOffset.x * 10) * (int)Math.Pow(10, theIndex)).Sum();
	}

	public int  ReadProgress (){
		// An offset of -0.09375 divided by 0.03125 gives 3.
		return Mathf.RoundToInt(-itsMaster.itsProgressCounter.renderer.material.mainTextureOffset.x / 0.03125f);
	}

	/// <summary>
	/// The digits on each panel, the high one first, or "" for an empty panel.
	/// </summary>
	public string[]  ReadPanels (){
		// Ordering by x puts the digit at -0.25 first: "3" and "7" give "37", a lone digit gives
		// one character and an empty panel gives "".
		return itsMaster.itsGamePanels.Select(thePanel => string.Concat(Enumerable.Range(0, thePanel.childCount)
			.Select(thePanel.GetChild).OrderBy(theDigit => theDigit.localPosition.x).Select(theDigit => theDigit.gameObject.name))).ToArray();
	}

	public string  View (){
		// While the backdrop is on, each drawn label becomes one line and any drawn texture shows
		// as "[sample]".
		if (itsGuiDisplay.itsBackdrop.enabled) {
			return string.Join("\n", GUI.drawn.Select(theDrawn => theDrawn as string ?? "[sample]"));
		}
		// Assumed to be 0 to 10; outside that range a count given to new string is negative and it
		// throws.
		var theProgress = ReadProgress();
		var thePanels = ReadPanels().Select(thePair => "[" + thePair.PadRight(2) + "]").ToArray();
		var theLines = new[] {
			"タイム " + ReadCounter(itsMaster.itsGameCounter).ToString("D4") + "    記録 " + ReadCounter(itsMaster.itsGameHighScore).ToString("D4"),
			"進行 " + new string('■', theProgress) + new string('□', 10 - theProgress),
			"", string.Join(" ", thePanels[0..3]), string.Join(" ", thePanels[3..6]), string.Join(" ", thePanels[6..9]), "",
			itsMaster.itsGuide1.enabled ? "[space]→スタート　[h]→ヘルプ　[esc]→終了" : "",
			itsMaster.itsGuide2.enabled ? "パネルにない下の数字を [0]‥[9] で入力　[esc]→中止" : ""
		};
		return string.Join("\n", theLines);
	}
}

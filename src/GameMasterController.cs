/*
 * Runs a timed find-the-missing-digit game as a phase machine. Update reads buttons only in the
 * READY and RUN phases and starts one coroutine per action; each coroutine moves the phase on and
 * back to READY, so no new action starts while one runs. A game is ten rounds; each round shuffles
 * two digit tables and parents all nine high digits and nine of the ten low digits onto nine
 * panels. A round ends when the player presses the low digit left off the panels, and the lowest
 * total time is kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameMasterController : MonoBehaviour {
	public Transform[] itsGamePanels;
	public GameDigitController[] itsGameDigitsH;
	public GameDigitController[] itsGameDigitsL;
	public ProgressCounterController itsProgressCounter;
	public GameCounterController itsGameCounter;
	public GameCounterController itsGameHighScore;
	public Renderer itsGuide1;
	public Renderer itsGuide2;
	public AudioClip itsHitSoundClip;
	public float itsHitSoundVolume;
	public AudioClip itsOutSoundClip;
	public float itsOutSoundVolume;
	public AudioClip itsEndSoundClip;
	public float itsEndSoundVolume;
	public AudioClip itsAbortSoundClip;
	public float itsAbortSoundVolume;
	private AudioSource itsAudioSource;
	private GuiDisplay itsGuiDisplay;
	/// <summary>
	/// Shuffled orders of the high digits 1 to 9 and the low digits 0 to 9; entry i goes to panel
	/// i, so the low digit at index 9 is the one not shown.
	/// </summary>
	private int[] itsHighDigitTable;
	private int[] itsLowDigitTable;
	private int itsHighScore;
	private enumGamePhase itsPhase;
	
	public virtual void  Awake (){
		itsPhase = enumGamePhase.OPENING;
		itsAudioSource = audio;
		itsGuiDisplay = GetComponent<GuiDisplay>();
		// 9999 is the starting best time; lower is better, since GameSequence compares times with
		// < when a game ends.
		itsHighScore = PlayerPrefs.GetInt("UserPrefs_HighScore", 9999);
	}
	
	public virtual IEnumerator  Start (){
		itsHighDigitTable = new int[9];
		for (var theIndex = 0; theIndex < 9; theIndex++) {
			itsHighDigitTable[theIndex] = theIndex + 1;
		}
		itsLowDigitTable = new int[10];
		for (var theIndex = 0; theIndex < 10; theIndex++) {
			itsLowDigitTable[theIndex] = theIndex;
		}
		itsGameCounter.SetValue(9999);
		itsGameHighScore.SetValue(itsHighScore);
		// Phase stays OPENING for one frame, so Update ignores input until the tables and counters
		// are ready.
		yield return null;
		itsPhase = enumGamePhase.READY;
		itsGuide1.enabled = true;
	}

	public virtual void  Update (){
		// A Void press in a frame cancels every other button check for that frame.
		if (Input.GetButtonDown("Void")) {
			return;
		}
		switch (itsPhase) {
			case enumGamePhase.READY:
				if (Input.GetButtonDown("Stop")) {
					itsPhase = enumGamePhase.ENDING;
					StartCoroutine(EndingSequence());
				}
				else if (Input.GetButtonDown("Start")) {
					itsPhase = enumGamePhase.START;
					StartCoroutine(GameSequence());
				}
				else if (Input.GetButtonDown("Help")) {
					itsPhase = enumGamePhase.HELP;
					StartCoroutine(HelpSequence());
				}
				break;
			case enumGamePhase.RUN:
				if (Input.GetButtonDown("Stop")) {
					// Also stops GameSequence mid-round, so its remaining steps are replaced by
					// AbortSequence.
					StopAllCoroutines();
					itsPhase = enumGamePhase.ABORT;
					StartCoroutine(AbortSequence());
				}
				break;
			default:
				break;
		}
	}
	
	public virtual IEnumerator  GameSequence (){
		int theGameCounter;
		float theLapseTime;
		int theDigitKey;
		int theKeyIndex;
		bool theHitFlag;
		float theWaitTime;
		itsGuide1.enabled = false;
		itsGuide2.enabled = true;
		theGameCounter = 0;
		theLapseTime = 0;
		itsProgressCounter.SetValue(theGameCounter);
		itsGameCounter.SetValue((int)theLapseTime);
		// Phase is START during this second, so Stop is not yet read.
		yield return new WaitForSeconds(1);
		itsPhase = enumGamePhase.RUN;
		for (theGameCounter = 1; theGameCounter < 11; theGameCounter++) {
			itsProgressCounter.SetValue(theGameCounter);
			theHitFlag = false;
			while (!theHitFlag) {
				ShuffleDigits();
				PlaceDigits();
				theDigitKey = -1;
				while (theDigitKey < 0) {
					yield return null;
					// Counts tenths of a second: after 2.5 s the counter shows 25.
					theLapseTime += Time.deltaTime * 10;
					itsGameCounter.SetValue((int)theLapseTime);
					if (!Input.GetButtonDown("Void")) {
						// These checks are not exclusive, so if two digits go down in one frame
						// the higher one wins.
						if (Input.GetButtonDown("Digit0")) {
							theDigitKey = 0;
						}
						if (Input.GetButtonDown("Digit1")) {
							theDigitKey = 1;
						}
						if (Input.GetButtonDown("Digit2")) {
							theDigitKey = 2;
						}
						if (Input.GetButtonDown("Digit3")) {
							theDigitKey = 3;
						}
						if (Input.GetButtonDown("Digit4")) {
							theDigitKey = 4;
						}
						if (Input.GetButtonDown("Digit5")) {
							theDigitKey = 5;
						}
						if (Input.GetButtonDown("Digit6")) {
							theDigitKey = 6;
						}
						if (Input.GetButtonDown("Digit7")) {
							theDigitKey = 7;
						}
						if (Input.GetButtonDown("Digit8")) {
							theDigitKey = 8;
						}
						if (Input.GetButtonDown("Digit9")) {
							theDigitKey = 9;
						}
					}
				}
				// The low table holds each of 0 to 9 once, so this always finds the pressed
				// digit's panel index; only index 9, the unplaced digit, counts as a hit.
				for (theKeyIndex = 0; theKeyIndex < 10; theKeyIndex++) {
					if (itsLowDigitTable[theKeyIndex] == theDigitKey) {
						break;
					}
				}
				// On a hit (index 9) every panel is cleared; on a miss the chosen panel's digits
				// stay up.
				ClearDigits(theKeyIndex);
				if (8 < theKeyIndex) {
					itsAudioSource.PlayOneShot(itsHitSoundClip, itsHitSoundVolume);
					theHitFlag = true;
				}
				else {
					itsAudioSource.PlayOneShot(itsOutSoundClip, itsOutSoundVolume);
					// A miss costs a full second, during which the clock keeps running, e.g. 10
					// more tenths, before the board is reshuffled.
					theWaitTime = Time.time + 1;
					while (Time.time < theWaitTime) {
						yield return null;
						theLapseTime += Time.deltaTime * 10;
						itsGameCounter.SetValue((int)theLapseTime);
					}
					ClearDigit(theKeyIndex);
				}
			}
			itsProgressCounter.StopBlink();
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds(0.5f);
		itsAudioSource.PlayOneShot(itsEndSoundClip, itsEndSoundVolume);
		itsPhase = enumGamePhase.STOP;
		// The stored score is the truncated time, e.g. 153.7 tenths is saved as 153.
		if (theLapseTime < itsHighScore) {
			itsHighScore = (int)theLapseTime;
			itsGameHighScore.SetValue(itsHighScore);
			PlayerPrefs.SetInt("UserPrefs_HighScore", itsHighScore);
		}
		yield return new WaitForSeconds(0.5f);
		itsGuide2.enabled = false;
		itsGuide1.enabled = true;
		itsPhase = enumGamePhase.READY;
	}

	public virtual IEnumerator  AbortSequence (){
		yield return null;
		itsAudioSource.PlayOneShot(itsAbortSoundClip, itsAbortSoundVolume);
		ClearDigits(9);
		itsGameCounter.SetValue(9999);
		yield return new WaitForSeconds(0.1f);
		itsGuide2.enabled = false;
		itsGuide1.enabled = true;
		itsPhase = enumGamePhase.READY;
	}

	public virtual IEnumerator  HelpSequence (){
		yield return itsGuiDisplay.StartCoroutine(itsGuiDisplay.HelpDisplaySequence());
		itsPhase = enumGamePhase.READY;
	}
	
	public virtual IEnumerator  EndingSequence (){
		itsGuide1.enabled = false;
		yield return new WaitForSeconds(0.1f);
		if (Application.isEditor || Application.isWebPlayer) {
			itsGuiDisplay.EndedDisplay();
			// ENDED has no case in Update's switch, so input stays ignored from here on.
			itsPhase = enumGamePhase.ENDED;
		}
		else {
			Application.Quit();
		}
	}
// Methods ---------

	private void  ShuffleDigits (){
		int theBuffInt;
		int theBuffValue;
		// Each slot swaps with a random other slot: Range(0, 8) yields 0 to 7, and bumping values
		// at or above the current index skips it, giving 0 to 8 without that index.
		for (var theIndex = 0; theIndex < 9; theIndex++) {
			theBuffInt = Random.Range(0, 8);
			if (theIndex <= theBuffInt) {
				theBuffInt += 1;
			}
			theBuffValue = itsHighDigitTable[theIndex];
			itsHighDigitTable[theIndex] = itsHighDigitTable[theBuffInt];
			itsHighDigitTable[theBuffInt] = theBuffValue;
		}
		for (var theIndex = 0; theIndex < 10; theIndex++) {
			theBuffInt = Random.Range(0, 9);
			if (theIndex <= theBuffInt) {
				theBuffInt += 1;
			}
			theBuffValue = itsLowDigitTable[theIndex];
			itsLowDigitTable[theIndex] = itsLowDigitTable[theBuffInt];
			itsLowDigitTable[theBuffInt] = theBuffValue;
		}
	}

	private void  PlaceDigits (){
		for (var theIndex = 0; theIndex < 9; theIndex++) {
			// itsGameDigitsH is indexed by the values 1 to 9 and itsGameDigitsL by values 0 to 9,
			// so both arrays need ten entries and itsGamePanels nine.
			itsGameDigitsH[itsHighDigitTable[theIndex]].SetParent(itsGamePanels[theIndex]);
			itsGameDigitsL[itsLowDigitTable[theIndex]].SetParent(itsGamePanels[theIndex]);
		}
	}

	private void  ClearDigits (int theRemainIndex){
		for (var theIndex = 0; theIndex < 9; theIndex++) {
			// Passing 9, which no panel index matches, clears all panels.
			if (theIndex != theRemainIndex) {
				itsGameDigitsH[itsHighDigitTable[theIndex]].SetParent(null);
				itsGameDigitsL[itsLowDigitTable[theIndex]].SetParent(null);
			}
		}
	}

	private void  ClearDigit (int theIndex){
		itsGameDigitsH[itsHighDigitTable[theIndex]].SetParent(null);
		itsGameDigitsL[itsLowDigitTable[theIndex]].SetParent(null);
	}
	
	public virtual void  Main (){}
}

/*
 * Draws IMGUI overlays through a stored GUI matrix: a four-page help screen while
 * HelpDisplaySequence runs, and a fixed end message after EndedDisplay. Both turn on the backdrop
 * renderer and itsActiveFlag, which OnGUI checks before drawing anything.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GuiDisplay : MonoBehaviour {
	public Renderer itsBackdrop;
	public TextAsset[] itsHelpTexts;
	public Texture2D itsHelpSamplePicture;
	public GUIStyle itsHelpTextStyle;
	public GUIStyle itsHelpGuideLtStyle;
	public GUIStyle itsHelpGuideRtStyle;
	public GUIStyle itsEndedStyle;
	private string[] itsHelpStrings;
	/// <summary>
	/// -1 means the help texts are not yet loaded; otherwise the page being shown, 0 to 3.
	/// </summary>
	private int itsHelpPage;
	private int itsHelpSize;
	private bool itsActiveFlag;
	private enumGuiType itsGuiType;
	private Matrix4x4 itsGuiMatrix;
	
	public virtual void  Awake (){
		itsHelpPage = -1;
		itsHelpSize = itsHelpTexts.Length;
		itsActiveFlag = false;
		itsGuiType = enumGuiType.NONE;
	}
	
	public virtual void  Start (){
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}

	public virtual void  OnGUI (){
		if (itsActiveFlag) {
			GUI.matrix = itsGuiMatrix;
			switch (itsGuiType) {
				case enumGuiType.HELP:
					// Keys 1 to 4 set the page directly, so itsHelpTexts needs at least four
					// texts.
					GUI.Label(new Rect(20, 20, 600, 400), itsHelpStrings[itsHelpPage], itsHelpTextStyle);
					if (itsHelpPage == 0) {
						GUI.DrawTexture(new Rect(100, 160, 480, 240), itsHelpSamplePicture);
					}
					GUI.Label(new Rect(20, 440, 600, 20), "キーボードで操作　[esc]→閉じる　[1]‥[4]→ページ移動", itsHelpGuideLtStyle);
					GUI.Label(new Rect(558, 440, 120, 20), "page ", itsHelpGuideLtStyle);
					// Shares the rectangle of the guide line but uses the right-hand style.
					GUI.Label(new Rect(20, 440, 600, 20), (itsHelpPage + 1) + "/4" , itsHelpGuideRtStyle);
					break;
				case enumGuiType.ENDED:
					GUI.Label(new Rect(100, 100, 440, 280), "終了しました。\nウインドウを閉じてください。", itsEndedStyle);
					break;
			}
		}
	}

	public virtual IEnumerator  HelpDisplaySequence (){
		bool theHoldFlag;
		int theIndex;
		itsActiveFlag = true;
		itsBackdrop.enabled = true;
		// Texts are copied once; later openings keep the last page viewed.
		if (itsHelpPage < 0) {
			itsHelpStrings = new string[itsHelpSize];
			for (theIndex = 0; theIndex < itsHelpSize; theIndex++) {
				itsHelpStrings[theIndex] = itsHelpTexts[theIndex].text;
			}
			itsHelpPage = 0;
		}
		itsGuiType = enumGuiType.HELP;
		theHoldFlag = true;
		while (theHoldFlag) {
			// Yields before reading keys, so presses in the frame that opened the help are not
			// read here.
			yield return null;
			if (!Input.GetButtonDown("Void")) {
				if (Input.GetButtonDown("Digit1")) {
					itsHelpPage = 0;
				}
				if (Input.GetButtonDown("Digit2")) {
					itsHelpPage = 1;
				}
				if (Input.GetButtonDown("Digit3")) {
					itsHelpPage = 2;
				}
				if (Input.GetButtonDown("Digit4")) {
					itsHelpPage = 3;
				}
				if (Input.GetButtonDown("Stop")) {
					theHoldFlag = false;
				}
			}
		}
		itsGuiType = enumGuiType.NONE;
		itsBackdrop.enabled = false;
		itsActiveFlag = false;
	}

	/// <summary>
	/// Nothing here clears this state, so the end message stays up.
	/// </summary>
	public virtual void  EndedDisplay (){
		itsActiveFlag = true;
		itsBackdrop.enabled = true;
		itsGuiType = enumGuiType.ENDED;
	}

	/// <summary>
	/// Replaces the matrix taken from ScreenManager in Start.
	/// </summary>
	public virtual void  ChangeGuiMatrix (Matrix4x4 theGuiMatrix){
		itsGuiMatrix = theGuiMatrix;
	}
	
	public virtual void  Main (){}
}

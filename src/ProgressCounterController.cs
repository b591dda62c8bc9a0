/*
 * Shows a round number from 0 to 10 by shifting a texture's UV offset, and for values above zero
 * blinks between that value's offset and the previous value's until StopBlink.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ProgressCounterController : MonoBehaviour {
	private UvOffset itsUvOffset;
	private int itsValue;
	private bool itsBlinkFlag;
	private float[] itsOffsetTableA;
	private float[] itsOffsetTableB;

	public virtual void  Awake (){
		itsOffsetTableA = new float[11];
		itsOffsetTableB = new float[11];
		itsOffsetTableA[0] = 0;
		itsOffsetTableB[0] = 0;
		for (var theIndex = 1; theIndex < 11; theIndex++) {
			// Value 3 gives A = -0.09375 and B = -0.0625, so the blink alternates between the
			// frames for 3 and 2.
			itsOffsetTableA[theIndex] = -0.03125f * theIndex;
			itsOffsetTableB[theIndex] = itsOffsetTableA[theIndex - 1];
		}
		itsUvOffset = GetComponent<UvOffset>();
		SetValue(0);
	}

	/// <summary>
	/// The tables have eleven entries, so theValue must be 0 to 10.
	/// </summary>
	public virtual void  SetValue (int theValue){
		itsValue = theValue;
		SetDisplay(false);
		if (0 < itsValue) {
			itsBlinkFlag = true;
			// Stops the earlier BlinkSequence first, so only one blinks at a time.
			StopAllCoroutines();
			StartCoroutine(BlinkSequence());
		}
		else {
			itsBlinkFlag = false;
		}
	}

	public virtual void  StopBlink (){
		itsBlinkFlag = false;
	}

	private IEnumerator  BlinkSequence (){
		while (itsBlinkFlag) {
			yield return new WaitForSeconds(0.125f);
			SetDisplay(true);
			yield return new WaitForSeconds(0.125f);
			// Each cycle ends on table A, so after StopBlink the current value stays shown.
			SetDisplay(false);
		}
	}
	
	private void  SetDisplay (bool theBlinkFlag){
		itsUvOffset.OffsetUv(theBlinkFlag ? itsOffsetTableB[itsValue] : itsOffsetTableA[itsValue], 0);
	}
	
	public virtual void  Main (){}
}

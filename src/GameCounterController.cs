using UnityEngine;

[System.Serializable]
public class GameCounterController : MonoBehaviour {
	// One cell a digit, ones first.
	public UvOffset[] itsDigitCells;
	
	public virtual void  SetValue (int theValue){
		for (var theIndex = 0; theIndex < itsDigitCells.Length; theIndex++) {
			// The texture is a strip of 0..9, so each digit moves it by -0.1.
			itsDigitCells[theIndex].OffsetUv(-0.1f * (theValue % 10), 0);
			theValue /= 10;
		}
	}
	
	public virtual void  Main (){}
}

using UnityEngine;

[System.Serializable]
public class GameDigitController : MonoBehaviour {
	private Vector3 itsLocalPosition;
	
	public virtual void  Awake (){
		// The position set in the scene is where the digit sits on whichever panel holds it.
		itsLocalPosition = transform.localPosition;
	}
	
	/// <summary>
	/// Puts the digit on thePanel and shows it. A null panel takes it off and hides it.
	/// </summary>
	public virtual void  SetParent (Transform thePanel){
		transform.parent = thePanel;
		transform.localPosition = itsLocalPosition;
		renderer.enabled = thePanel != null;
	}
	
	public virtual void  Main (){}
}

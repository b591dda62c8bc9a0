using UnityEngine;

[System.Serializable]
public class ScreenManager : MonoBehaviour {
	
	/// <summary>
	/// Maps the 640x480 layout that the GUI is drawn in onto the screen, scaled by theScale, turned
	/// by theAngle degrees and moved by theOffset.
	/// </summary>
	public static Matrix4x4  GetGuiMatrix (Vector2 theOffset, float theScale, float theAngle){
		var theScaleVector = new Vector3(Screen.width / 640f * theScale, Screen.height / 480f * theScale, 1);
		return Matrix4x4.TRS(new Vector3(theOffset.x, theOffset.y, 0), Quaternion.Euler(0, 0, theAngle), theScaleVector);
	}
	
	public virtual void  Main (){}
}

/*
 * Keeps a volume position from 0 to 1000, read from PlayerPrefs when a key is set, and turns it
 * into the global AudioListener volume along an exponential curve.
 */
using UnityEngine;

[System.Serializable]
public class AudioVolumeManager : MonoBehaviour {
	public string itsPrefsKey;
	public int itsDefaultPosition;
	private int itsCurrentPosition;

	public virtual void  Awake (){
		if (0 < itsPrefsKey.Length) {
			itsCurrentPosition = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, itsDefaultPosition), 0, 1000);
		}
		else {
			itsCurrentPosition = Mathf.Clamp(itsDefaultPosition, 0, 1000);
		}
		SetAudioVolume(itsCurrentPosition);
	}

	public virtual void  SetVolumePosition (int thePosition){
		itsCurrentPosition = Mathf.Clamp(thePosition, 0, 1000);
		SetAudioVolume(itsCurrentPosition);
	}

	public virtual int  LinearToPosition (float theLinearPosition){
		// Inverse of the curve in SetAudioVolume: linear 1 gives log base 101 of 101, so 1000;
		// linear 0 gives 0.
		return Mathf.RoundToInt(Mathf.Log(theLinearPosition * 100 + 1, 101) * 1000);
	}

	public virtual int  RefVolumePosition (){
		return itsCurrentPosition;
	}
	
	public virtual void  SavePrefs (){
		if (0 < itsPrefsKey.Length) {
			PlayerPrefs.SetInt(itsPrefsKey, itsCurrentPosition);
		}
	}
	
	private void  SetAudioVolume (int thePosition){
		// Position 500 gives (101^0.5 − 1)/100 ≈ 0.09.
		AudioListener.volume = Mathf.Clamp01((Mathf.Pow(101, thePosition * 0.001f) - 1) / 100);
	}

	public virtual void  Main (){}
}

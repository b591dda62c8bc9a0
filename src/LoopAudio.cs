/*
 * Plays the attached AudioSource with fades: PlayAudio and StopAudio only set the phase and fade
 * speed, and the PlaySequence coroutine, started only from the stopped phase, applies the volume
 * each frame and stops the source once a fade-out reaches zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LoopAudio : MonoBehaviour {
	private AudioSource itsAudioSource;
	private float itsBaseVolume;
	/// <summary>
	/// Fade position from 0 to 1, multiplied by the base volume; speed is 1/delay per second, so a
	/// 2 s delay moves it 0.5 per second.
	/// </summary>
	private float itsVolumeRate;
	private float itsVolumeSpeed;
	private int itsPhase;	// 0:停止 1:フェードイン 2:再生 3:フェードアウト
	private bool isActive;

	public virtual void  Start (){
		itsAudioSource = audio;
		itsBaseVolume = itsAudioSource.volume;
		itsPhase = 0;
	}
	
	public virtual void  PlayAudio (float theDelay){
		switch (itsPhase) {
			case 0:
				if (0 < theDelay) {
					itsPhase = 1;
					itsVolumeRate = 0;
					itsVolumeSpeed = 1 / theDelay;
				}
				else {
					itsPhase = 2;
					itsVolumeRate = 1;
				}
				itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
				StartCoroutine(PlaySequence());
				break;
			// During a fade-out the running coroutine is reused and the fade reverses from the
			// current rate.
			case 3:
				if (0 < theDelay) {
					itsPhase = 1;
					itsVolumeSpeed = 1 / theDelay;
				}
				else {
					itsPhase = 2;
					itsVolumeRate = 1;
					itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
				}
				break;
			default:
				break;
		}
	}
	
	public virtual void  StopAudio (float theDelay){
		switch (itsPhase) {
			case 1:
			case 2:
				itsPhase = 3;
				if (0 < theDelay) {
					itsVolumeSpeed = 1 / theDelay;
				}
				else {
					// With rate 0, the next PlaySequence step goes below zero and stops playback.
					itsVolumeRate = 0;
					itsVolumeSpeed = 1;
				}
				break;
			default:
				break;
		}
	}

	private IEnumerator  PlaySequence (){
		itsAudioSource.Play();
		isActive = true;
		while (isActive) {
			switch (itsPhase) {
				case 1:
					itsVolumeRate += itsVolumeSpeed * Time.deltaTime;
					if (1 < itsVolumeRate) {
						itsVolumeRate = 1;
						itsPhase = 2;
					}
					itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
					break;
				case 3:
					itsVolumeRate -= itsVolumeSpeed * Time.deltaTime;
					if (itsVolumeRate < 0) {
						itsVolumeRate = 0;
						isActive = false;
					}
					itsAudioSource.volume = itsBaseVolume * itsVolumeRate;
					break;
				default:
					break;
			}
			// No yield after the fade ends, so Stop runs in that same frame.
			if (isActive) {
				yield return null;
			}
		}
		itsAudioSource.Stop();
		itsPhase = 0;
	}

	public virtual void  Main (){}
}

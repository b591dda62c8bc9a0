/*
 * Sets a renderer's texture offset outright, replacing whatever offset it had.
 */
using UnityEngine;

[System.Serializable]
public class UvOffset : MonoBehaviour {
	
	public virtual void  OffsetUv (float theU, float theV){
		renderer.material.mainTextureOffset = new Vector2(theU, theV);
	}
	
	public virtual void  Main (){}
}

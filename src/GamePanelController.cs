/*
 * Empty component whose Update and Main do nothing.
 */
using UnityEngine;

[System.Serializable]
public class GamePanelController : MonoBehaviour {
	
	public virtual void  Update (){}
	
	public virtual void  Main (){}
}

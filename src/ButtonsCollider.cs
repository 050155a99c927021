/*
 * Labels a collider with the menu option from idOption that it stands for.
 */
using UnityEngine;

public class ButtonsCollider : MonoBehaviour {

	public enum idOption
	{
		worlds,
		btnYes,
		btnNo,
		nextLevel,
		prevLevel
	}

	public idOption option;
	

}

/*
 * Swaps a popup button's sprite by pointer state: index 1 on hover, 2 on press, 0 on exit. Release
 * only clears the pressed flag and leaves the current sprite in place.
 */
using UnityEngine;

public class ButtonsPopup : MonoBehaviour {

	private bool wasClicked = false;

	public Sprite[] sprites = new Sprite[3];

	private void OnMouseDown()
	{

		wasClicked = true;

		transform.gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[2];

		this.Activate();
	}

	private void OnMouseUp()
	{

		if (wasClicked) {

			wasClicked = false;

		}


	}
	private void OnMouseEnter()
	{

		transform.gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[1];

		if (wasClicked) {
			this.Activate();		
		}

	}

	private void OnMouseExit()
	{
		wasClicked = false;
		
		transform.gameObject.GetComponent<SpriteRenderer> ().sprite = sprites[0];

		this.Deactivate();
	}


	private void Activate()
	{

		
	}

	private void Deactivate()
	{

		
	}

}

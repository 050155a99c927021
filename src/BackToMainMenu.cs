/*
 * Returns to the main menu when a press on this object is released without the pointer leaving it
 * in between. It plays the tap sound and resets GameGUI.currentChoose to 0 before the transition
 * loads the scene.
 */
using UnityEngine;

public class BackToMainMenu : MonoBehaviour {

	private bool wasClicked = false;

	public GameObject mainMenuRequestor;


	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
	}

	public void OnMouseDown()
	{
		
		wasClicked = true;
		
		this.Activate();
	}

	public void OnMouseUp()
	{
		
		if (wasClicked) {
			wasClicked = false;
			
			SoundEffect.Play (Sound.menu_tap);
			
			GameGUI.currentChoose = 0;
			
			TransitionManager.Instance.LoadScene("MainMenu", true);
			
		}

	}

	
	public void OnMouseEnter()
	{
		if (wasClicked) {
			this.Activate();		
		}
	}
	
	public void OnMouseExit()
	{
		wasClicked = false;

		this.Deactivate();
	}


	public void Activate()
	{

		
	}

	public void Deactivate()
	{

		
	}


}

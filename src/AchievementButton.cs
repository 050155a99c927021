/*
 * Places an achievement button at the right edge of the screen on the Google Play build, and shows
 * the achievements screen after a completed click if the local user is signed in. Start calls
 * SetButtonPosition once, which finds the camera and records the screen width. Update then moves
 * the button again whenever the width changes, so it depends on Start having set the camera first.
 * The mouse callbacks swap among three materials and share wasClicked, so a press that drags off
 * the button does not count as a click.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class AchievementButton : MonoBehaviour{

	private Camera menuCamera;

	/// <summary>
	/// Indexed by state: 0 after release or exit, 1 while hovered, 2 while pressed, so it needs at
	/// least three entries.
	/// </summary>
	public Material[] materials = new Material[3];

	private MeshRenderer meshAchievement;
	
	private bool wasClicked = false;

	private int lastScreenWidth = -1;

	private int tries = 0;

	void Start () {
		SetButtonPosition();
		gameObject.GetComponent<MeshRenderer>().enabled = false;

		if (SceneManager.GetActiveScene ().name == "MainMenu") {
		
		}

	
	}

	void SetButtonPosition()
	{

		
		if (GamePlay.androidversion == AndroidVersion.GooglePlay) {
			
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

			menuCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
			
			Vector3 screenPoint = menuCamera.WorldToScreenPoint(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y -23.5f , gameObject.transform.position.z));
			
			// The x target is the width minus a 23rd of it, e.g. 1920 - 1920/23 ≈ 1836.5 pixels,
			// which keeps the button near the right edge; y and depth come from the offset point
			// projected above.
			Vector3 worldPoint = menuCamera.ScreenToWorldPoint (new Vector3(Screen.width - (Screen.width / (23f)) , screenPoint.y, screenPoint.z));

			lastScreenWidth = Screen.width;
			
			gameObject.transform.position = worldPoint;

		
		}	
	}

	void Update () {	
		if (GamePlay.androidversion == AndroidVersion.GooglePlay) {
			
			if (Screen.width != lastScreenWidth) {
				
				Vector3 screenPoint = menuCamera.WorldToScreenPoint (new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 2.5f, gameObject.transform.position.z));
				Vector3 worldPoint = menuCamera.ScreenToWorldPoint (new Vector3(Screen.width  - (Screen.width / (23f)), screenPoint.y, screenPoint.z));
				lastScreenWidth = Screen.width;

				gameObject.transform.position = worldPoint;
			}
		}
	}

	private void getVisibilityButton()
	{

		if (GamePlay.androidversion == AndroidVersion.Amazon && GamePlay.version == Version.Christmas) {

			
		
		}
				

	}

	public void OnMouseDown()
	{
		wasClicked = true;
		transform.gameObject.GetComponent<Renderer>().material = materials[2];

		this.Activate();

	}
	
	public void OnMouseUp()
	{

		if (wasClicked) {
					
			wasClicked = false;
			transform.gameObject.GetComponent<Renderer>().material = materials[0];
			
			if (GamePlay.androidversion == AndroidVersion.GooglePlay &&Social.localUser.authenticated == true) { 
				Social.ShowAchievementsUI();
			}


		}

	}
	
	public void OnMouseEnter()
	{
		transform.gameObject.GetComponent<Renderer>().material = materials[1];
		
		if (wasClicked) {
			this.Activate();		
		}

	}
	
	public void OnMouseExit()
	{
		wasClicked = false;
		transform.gameObject.GetComponent<Renderer>().material = materials[0];

		this.Deactivate();
	}

	public void Activate()
	{

	}

	public void Deactivate()
	{
		
	}
}

/*
 * Toggles Google Play sign-in from a menu button and mirrors the result in the PlayerPrefs key
 * isLogged and in whether the trophy icon is shown. Awake checks the current state before Start
 * reads the key back. On the main menu of the Google Play build, that check repeats every second
 * after a four-second delay. A completed click signs out a signed-in user or otherwise starts
 * authentication, whose callback applies the outcome later.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class AchievementButtonGoogle : MonoBehaviour 
{

	private Camera menuCamera;

	public Material buttonEnabled;

	public Material buttonDisabled;

	public GameObject trophyIcon;

	private bool wasClicked = false;

	private int lastScreenWidth = -1;

	private Color fadeColor;

	private int logged = 0;

	private int tries = 0;

	private void Awake()
	{
		this.CheckLogin ();
	}

	void Start ()
	{
		logged = PlayerPrefs.GetInt ("isLogged",0);
		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
					
		meshRenderer.enabled = true;

		if (SceneManager.GetActiveScene ().name == "MainMenu") {
			if(GamePlay.androidversion == AndroidVersion.GooglePlay ){
				base.InvokeRepeating ("CheckLogin", 4, 1f);
			}
		}
	}

	private void CheckLogin()
	{
		if (Social.localUser.authenticated == true) {
			PlayerPrefs.SetInt ("isLogged", 1);
			this.SetVisibleButtons (true, buttonEnabled);
		}else{
			PlayerPrefs.SetInt ("isLogged", 0);
			this.SetVisibleButtons (false, buttonDisabled);

		}
		PlayerPrefs.Save ();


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
			
			if (GamePlay.androidversion == AndroidVersion.GooglePlay) {
				
				if (Social.localUser.authenticated) {
					
					GooglePlayGames.PlayGamesPlatform.Instance.SignOut(); 

					PlayerPrefs.SetInt ("isLogged", 0);
					
					PlayerPrefs.Save();
					this.SetVisibleButtons(false, buttonDisabled);

					// Returning here stops the sign-out click from going on to start a new
					// authentication.
					return;

				}
				
				Social.localUser.Authenticate((bool success) => {
					if (success) {

						PlayerPrefs.SetInt ("isLogged", 1);
						logged = 1;
						this.SetVisibleButtons(true, buttonEnabled);

					} else {
						
						this.SetVisibleButtons(false, buttonDisabled);
						
						PlayerPrefs.SetInt ("isLogged", 0);
						logged = 0;
						
					}

					PlayerPrefs.Save();

				});
				
			}
			
			
		}

	}
	
	/// <summary>
	/// Sets the trophy icon's mesh and collider together, so a hidden icon also stops taking
	/// clicks; trophyIcon must have both components.
	/// </summary>
	private void SetVisibleButtons(bool visible, Material currentMaterial)
	{
		
		this.trophyIcon.GetComponent<MeshRenderer> ().enabled = visible;
		this.trophyIcon.GetComponent<BoxCollider> ().enabled = visible;
		
		this.GetComponent<Renderer>().material = currentMaterial;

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

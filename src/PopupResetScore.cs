/*
 * Confirmation popup for resetting scores. enableObjects shows or hides the popup sprites and the
 * Yes/No colliders, and sets the shared ShowAlertButton.isAlertEnabled flag. While the popup
 * shows, it also hides madLevelObject and disables the back and reset buttons' colliders.
 * Releasing the mouse on Yes resets and saves the profile, while No or Escape just closes; each
 * path plays a sound and closes after 0.3 seconds.
 */
using UnityEngine;

public class PopupResetScore : MonoBehaviour {

	public SpriteRenderer background;
	public SpriteRenderer borderWindow;
	public SpriteRenderer btnYes;
	public SpriteRenderer btnNo;
	public TextMesh textExit;
	public GameObject madLevelObject;
	public GameObject backButton;
	public GameObject resetButton; 
	 
	

	private ButtonsCollider buttonSelected;
	private RaycastHit hit;
	private bool enablePopup;
	private bool mouseDown;

	void Start () {
		background.color = new Color(1,1,1,0.5f);
		borderWindow.color = new Color(0,0,0,0.7f);
		enableObjects(false);
	}

	/// <summary>
	/// The back and reset colliders always take the opposite state to the popup, so clicks can't
	/// reach them while it shows.
	/// </summary>
	void enableObjects(bool enable){
		ShowAlertButton.isAlertEnabled = enable;
		madLevelObject.SetActive(!enable);
		background.enabled = enable;
		borderWindow.enabled = enable;
		btnYes.enabled = enable;
		btnYes.GetComponent<BoxCollider>().enabled = enable;
		btnNo.enabled = enable;
		btnNo.GetComponent<BoxCollider>().enabled = enable;
		textExit.GetComponent<Renderer>().enabled = enable;



		backButton.GetComponent<BoxCollider>().enabled = !enable;
		resetButton.GetComponent<MeshCollider>().enabled = !enable;
	}

	void Update () {
		// A press only records mouseDown; the actions happen on release.
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit))
			{
				if(hit.collider.gameObject.GetComponent<ButtonsCollider>()){
					buttonSelected = hit.collider.gameObject.GetComponent<ButtonsCollider>();
					
					if (buttonSelected.option == ButtonsCollider.idOption.btnYes) {
						mouseDown = true;
					}else if (buttonSelected.option == ButtonsCollider.idOption.btnNo){
						mouseDown = true;						
					}
				}
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit))
			{
				if(hit.collider.gameObject.GetComponent<ButtonsCollider>()){
					buttonSelected = hit.collider.gameObject.GetComponent<ButtonsCollider>();
					
					if (buttonSelected.option == ButtonsCollider.idOption.btnYes) {
						mouseDown = false;
						SoundEffect.Play(Sound.RadioButtonSelected);
						enablePopup = false;
						// Calls ResetScore on this same GameObject, so that component must be
						// attached here.
						GetComponent<ResetScore>().ResetAllScores();
						Invoke("ClosePopupDialog",.3f);
					}else if (buttonSelected.option == ButtonsCollider.idOption.btnNo){
						mouseDown = false;
						enablePopup = false;
						SoundEffect.Play(Sound.Whoosh);			
						Invoke("ClosePopupDialog",.3f);					
					}

				}
			}
		}

		// Escape is gated on the shared flag rather than on enablePopup.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(ShowAlertButton.isAlertEnabled){
				enablePopup = false;
				SoundEffect.Play(Sound.Whoosh);			
				Invoke("ClosePopupDialog",.3f);					
			}
		}
	}

	/// <summary>
	/// This class only ever sets enablePopup to false, so each delayed call here hides the popup.
	/// </summary>
	void ClosePopupDialog(){
		enableObjects(enablePopup);
	}
}

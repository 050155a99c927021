using UnityEngine;

/// <summary>
/// Exit popup of the main menu: Yes quits the game, No or Escape closes it.
/// </summary>
public class PopupManager : MonoBehaviour {

	public GameObject btnExit;
	public SpriteRenderer background;
	public SpriteRenderer borderWindow;
	public SpriteRenderer btnYes;
	public SpriteRenderer btnNo;
	public TextMesh textExit;

	public GameObject btnPlay;
	public GameObject btnAchievemnents;

	private ButtonsCollider buttonSelected;
	private RaycastHit hit;
	private bool enablePopup;
	private bool fromStart;
	private bool mouseDown;

	void Start () {
		background.color = new Color(1,1,1,0.5f);
		borderWindow.color = new Color(0,0,0,0.7f);
		// At start only the popup is hidden; the menu buttons' colliders stay as the scene has them.
		fromStart = true;
		enableObjects(false);
		fromStart = false;
	}

	/// <summary>
	/// Opens the exit popup; ExitButton calls it on release.
	/// </summary>
	public void ShowPopup(){
		enablePopup = true;
		enableObjects(true);
	}

	/// <summary>
	/// Showing the popup turns off the exit, play and achievements buttons' colliders so clicks
	/// cannot reach them; hiding it turns them back on.
	/// </summary>
	void enableObjects(bool enable){
		background.enabled = enable;
		borderWindow.enabled = enable;
		btnYes.enabled = enable;
		btnYes.GetComponent<BoxCollider>().enabled = enable;
		btnNo.enabled = enable;
		btnNo.GetComponent<BoxCollider>().enabled = enable;
		textExit.GetComponent<Renderer>().enabled = enable;

		if(fromStart) return;

		enableCollider(btnExit, !enable);
		enableCollider(btnPlay, !enable);
		enableCollider(btnAchievemnents, !enable);
	}

	void enableCollider(GameObject button, bool enable){
		button.GetComponent<Collider>().enabled = enable;
	}

	void Update () {
		// As in PopupResetScore, the action fires on release over Yes or No; their colliders are
		// only on while the popup shows.
		if (Input.GetMouseButtonUp(0)) {
			Ray ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray,out hit))
			{
				if(hit.collider.gameObject.GetComponent<ButtonsCollider>()){
					buttonSelected = hit.collider.gameObject.GetComponent<ButtonsCollider>();
					
					if (buttonSelected.option == ButtonsCollider.idOption.btnYes) {
						SoundEffect.Play(Sound.RadioButtonSelected);
						Application.Quit();
					}else if (buttonSelected.option == ButtonsCollider.idOption.btnNo){
						enablePopup = false;
						SoundEffect.Play(Sound.Whoosh);			
						Invoke("ClosePopupDialog",.3f);					
					}
				}
			}
		}

		// Escape acts as No, but only while this popup is showing.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(enablePopup){
				enablePopup = false;
				SoundEffect.Play(Sound.Whoosh);			
				Invoke("ClosePopupDialog",.3f);					
			}
		}
	}

	void ClosePopupDialog(){
		enableObjects(enablePopup);
	}
}

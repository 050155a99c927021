using UnityEngine;

/// <summary>
/// Holds scene references for an exit popup; this class defines no behaviour itself.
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
		
}

/*
 * Pins this button near the right screen edge and handles presses that open a popup. Start moves
 * it to one twenty-fifth of the screen width from the right, keeping its height and depth, and
 * Update repeats this when the width changes. Mouse input and the mesh are enabled after 2.7
 * seconds, unless GamePlay.otherversion selects another version, in which case the object is
 * destroyed. A press shows materials[2], and a release over the button restores materials[0] and
 * shows the popup.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour {
	public Camera menuCamera;
	public Material[] materials=new Material[3];
	public PopupManager popupManager;

	private bool wasClicked=false;
	private int scaleCounter=0;
	private bool growing=true;
	private float scaleFactor=0.005f;
	private bool once=true;
	private int  lastScreenWidth=-1;
	private bool enableMouse=false;
	private MeshRenderer meshButton;
	// Use this for initialization
	void Start () {
		Vector3 screenPos = menuCamera.WorldToScreenPoint(gameObject.transform.position);
		// For example, a width of 1000 gives an x of 960 pixels.
		Vector3 result=menuCamera.ScreenToWorldPoint(new Vector3(Screen.width-(Screen.width/25f),screenPos.y,screenPos.z));
		meshButton=GetComponent<MeshRenderer>();
		lastScreenWidth=Screen.width;
		gameObject.transform.position=result;

		if(GamePlay.otherversion==OtherVersion.ExitButtonVersion)
			Invoke("enableMouseOptions",2.7f);
		else
			Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if(Screen.width!=lastScreenWidth)
		{
			Vector3 screenPos = menuCamera.WorldToScreenPoint(gameObject.transform.position);
			Vector3 result=menuCamera.ScreenToWorldPoint(new Vector3(Screen.width-(Screen.width/25f),screenPos.y,screenPos.z));
			lastScreenWidth=Screen.width;
			gameObject.transform.position=result;
		}
			
	}
	void OnMouseDown()
	{
		if(enableMouse)
		{
			wasClicked=true;
			transform.gameObject.GetComponent<Renderer>().material=materials[2];
			Activate();
		}
	}
	
	void OnMouseUp()
	{
        // Leaving the button clears wasClicked, so releasing after dragging off does not open the
        // popup.
        if(enableMouse&&wasClicked)
		{
			wasClicked=false;
			transform.gameObject.GetComponent<Renderer>().material=materials[0];
			popupManager.ShowPopup();
		}		
	}
	
	void OnMouseExit()
	{
        if(enableMouse)
		{
			wasClicked=false;

			transform.gameObject.GetComponent<Renderer>().material=materials[0];
			Deactivate();
		}		
	}
	
	
	void Activate()
	{	
	}
	
	void Deactivate()
	{
		
	}

	void StartGame()
	{
		SoundEffect.Play(Sound.McClickMenu);	
	}

	void enableMouseOptions()
	{
		enableMouse=true;
		meshButton.enabled=true;
	}
}

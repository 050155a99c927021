using UnityEngine;

public class CPanelButtons : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
				
	}

	/// <summary>
	/// Shows or hides this panel's own GameObject; meant for UI button events.
	/// </summary>
	public void ShowPanelMenu()
	{
		gameObject.SetActive (true);
	}

	public void HidePanelMenu()
	{
		gameObject.SetActive (false);
	}
}		

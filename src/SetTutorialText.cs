using UnityEngine;
using MadLevelManager;
using TMPro;

public class SetTutorialText : MonoBehaviour {


    public TextMeshPro tmPro;

    public string desktopTextToken;
    public string mobileTextToken;

    // Use this for initialization
    void Start () {
        // Always shows the mobile token's text, once at start.
        tmPro.text = Localization.getLocalizedString(mobileTextToken);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

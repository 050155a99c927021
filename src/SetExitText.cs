using UnityEngine;
using MadLevelManager;

public class SetExitText : MonoBehaviour {


    public TextMesh textMesh;
    public string token = string.Empty;
    // Use this for initialization
    void Start () {
        // Looked up once at start, so a later language change is not reflected.
        textMesh.text = Localization.getLocalizedString(token);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

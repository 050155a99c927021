/*
 * Sets a localized world title from the key "world" plus the world number, such as "world3". When
 * world is left at 0, the number is parsed from the level-number text.
 */
using UnityEngine;
using MadLevelManager;

public class SetWorldText : MonoBehaviour {

    public MadLevelManager.MadText madText;
    public MadLevelManager.MadText madTextLevelNumer;
    public int world = 0;

    // Use this for initialization
    void Start () {

        if (world == 0)
        {
            if(madTextLevelNumer)
                world = int.Parse(madTextLevelNumer.text);
        }


        if(madText)
            madText.text = Localization.getLocalizedString("world" + world);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

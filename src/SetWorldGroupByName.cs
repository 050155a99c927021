/*
 * Once GameGUI.started is set, points the level grid at the group for the current chapter (chapter
 * 2 shows "World 3") and redraws the layout.
 */
using UnityEngine;
using MadLevelManager;

public class SetWorldGroupByName : MonoBehaviour {

    public MadLevelGridLayout mlGridLayout;

    void Awake()
    {
        if (GameGUI.started)
        {
            mlGridLayout.configurationGroup = MadLevelManager.MadLevel.activeConfiguration.FindGroupByName("World " + (GameGUI.globalChapter + 1)).id;
            mlGridLayout.UpdateLayout(true);
        }
    }
}

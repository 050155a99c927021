/*
 * Sets this renderer's texture to the current chapter's background unless the chapter is still -1.
 */
using UnityEngine;
using MadLevelManager;

public class SetChapterBackground : MonoBehaviour {

	public Texture[] backgrounds;

	void Awake()
	{
		if (GameGUI.globalChapter > -1)
		{
			GetComponent<Renderer>().material.mainTexture = backgrounds[GameGUI.globalChapter];
		}
	}
}

/*
 * Pages through tutorial panels by sliding them horizontally with iTween. The shown page sits at x
 * = 0, later pages wait at x = 40 and earlier ones at x = -40. pageOn tracks the shown page, and
 * changeButtons updates the static show flags and the previous/next buttons after each move.
 */
using UnityEngine;
using MadLevelManager;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {

    // Creating Obets for Mad Buttons
    public NextButtonPage nextButton;
    public PrevButtonPage previousButton;
    public GameObject [] tutorialPages;   


    int pageOn=0;
  

    // Use this for initialization
    void Start () {
        
       changeButtons();


        // With fewer than two pages this block is skipped, so a single page keeps its scene
        // placement and active state.
        if (tutorialPages.Length > 1)
        {
                        
            tutorialPages[0].SetActive(true);
            for (int i = 1; i < tutorialPages.Length;i++)
            {
                tutorialPages[i].transform.position = new Vector3(40, tutorialPages[i].transform.position.y, tutorialPages[i].transform.position.z);
                tutorialPages[i].SetActive(true);
            }
        }

    }


    public void changeButtons()
    {


        // With 3 pages, pageOn 0 hides previous, pageOn 2 hides next, and pageOn 1 shows both.
        PrevButtonPage.showButton = (pageOn > 0);
        NextButtonPage.showButton = (pageOn < tutorialPages.Length - 1);

              
        previousButton.enableButton(PrevButtonPage.showButton);
        nextButton.enableButton(NextButtonPage.showButton);

    }
    
    public void gotoNextPage()
    {
        if (pageOn < tutorialPages.Length-1)
        {
            // The outgoing page leaves over 0.9 s while the incoming one arrives over 0.6 s.
            iTween.MoveTo(tutorialPages[pageOn], new Vector3(-40, tutorialPages[pageOn].transform.position.y, tutorialPages[pageOn].transform.position.z), .9f);
            pageOn += 1;
            iTween.MoveTo(tutorialPages[pageOn], new Vector3(0f, tutorialPages[pageOn].transform.position.y, tutorialPages[pageOn].transform.position.z), .6f);
            changeButtons();
        }

    }

    public void gotoPreviousPage()
    {
        if (pageOn > 0)
        {
            iTween.MoveTo(tutorialPages[pageOn], new Vector3(40, tutorialPages[pageOn].transform.position.y, tutorialPages[pageOn].transform.position.z), .9f);
            pageOn -= 1;
            iTween.MoveTo(tutorialPages[pageOn], new Vector3(0f, tutorialPages[pageOn].transform.position.y, tutorialPages[pageOn].transform.position.z), .6f);
            changeButtons();
        }

    }
        

    // Update is called once per frame
    void Update () {
	
	}
}

/*
 * Provides a button that signs the player out of Google Play Games on the Google Play build, then
 * hides its own mesh and the trophy icon. Press, hover and rest use materials 2, 1 and 0. A
 * release counts only if the pointer has not left the button since the press.
 */
using UnityEngine;
using MadLevelManager;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class SignOutGPG : MonoBehaviour {

    MeshRenderer meshAchievement;
    bool wasClicked;

    public Material[] materials = new Material[3];
    public GameObject trophyIcon;
    

    // Use this for initialization
    void Start () {
        // Cached for the sign-out step, which disables it.
        meshAchievement = this.GetComponent<MeshRenderer>();

    }

    public void OnMouseDown()
    {
        wasClicked = true;
        this.transform.gameObject.GetComponent<Renderer>().material = materials[2];
        Activate();
    }

    public void OnMouseUp()
    {
        if (wasClicked)
        {
            wasClicked = false;
            this.transform.gameObject.GetComponent<Renderer>().material = materials[0];            

            if (GamePlay.androidversion == AndroidVersion.GooglePlay)
            {
                // Sign-out runs only for an authenticated user; otherwise the release just resets
                // the material.
                if (Social.localUser.authenticated)
                {
                    PlayGamesPlatform.Instance.SignOut();
                    this.meshAchievement.enabled = false;
                    this.trophyIcon.GetComponent<MeshRenderer>().enabled = false;
                }
            }            
        }
    }


    public void OnMouseEnter()
    {

        this.transform.gameObject.GetComponent<Renderer>().material = materials[1];
        if (wasClicked)
            Activate();
    }

    public void OnMouseExit()
    {
        wasClicked = false;
        this.transform.gameObject.GetComponent<Renderer>().material = materials[0];
        Deactivate();        
    }

    public void Activate()
    {
        
    }
    public void Deactivate()
    {
        
    }
}

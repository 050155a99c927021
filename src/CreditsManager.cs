/*
 * Fades this object's material alpha in and out in a loop, and each time it reaches full
 * transparency swaps the texture on the object named "Credits" between the two array entries, so
 * the credit pages alternate.
 */
using UnityEngine;

public class CreditsManager : MonoBehaviour {
	public UnityEngine.Texture[] arrayCredits=new UnityEngine.Texture[2];
	private GameObject creditsPanel;
	private Color fadeColor;
	
	// Use this for initialization
	void Start () {
		creditsPanel=GameObject.Find("Credits");
		fadeColor = GetComponent<Renderer>().material.color;
		fadeColor.a = 0f;
		GetComponent<Renderer>().material.color = fadeColor;		
		// Fading starts after three seconds, raising alpha by 0.01 every 0.03 seconds, so reaching
		// full opacity takes about three seconds.
		InvokeRepeating ("FadeIn", 3f, 0.03f);
	}
	
	void ChangeCredits(){
		// If the panel shows neither texture, the second one is used.
		if(creditsPanel.GetComponent<Renderer>().material.mainTexture==arrayCredits[1])
			creditsPanel.GetComponent<Renderer>().material.mainTexture=arrayCredits[0];
		else
			creditsPanel.GetComponent<Renderer>().material.mainTexture=arrayCredits[1];
	}
	
	void FadeIn()	{
			fadeColor.a += 0.01f;
		
			if (fadeColor.a > 1.0f)	{
				fadeColor.a = 1.0f;	
				CancelInvoke ("FadeIn");
				// Holds full opacity for two seconds before fading out.
				InvokeRepeating ("FadeOut", 2f, 0.01f);
			}
		
			GetComponent<Renderer>().material.color = fadeColor;
		}
	
	void FadeOut()	{
			fadeColor.a -= 0.01f;
		
			if (fadeColor.a < 0.0f){
				fadeColor.a = 0f;	
				CancelInvoke ("FadeOut");
				ChangeCredits();
				InvokeRepeating("FadeIn", 0.01f, 0.01f);
			}
		
			GetComponent<Renderer>().material.color = fadeColor;
		}
}

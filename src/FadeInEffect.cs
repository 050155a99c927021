/*
 * After startTime seconds, raises this material's alpha from zero by 0.01 every fadeTimeInterval
 * seconds until it is opaque, then stops.
 */
using UnityEngine;

public class FadeInEffect : MonoBehaviour
{
	public float startTime;
	public float fadeTimeInterval;
	
	private Color fadeColor;
	
	// Use this for initialization
	void Start()
	{
		fadeColor = GetComponent<Renderer>().material.color;
		fadeColor.a = 0f;
		GetComponent<Renderer>().material.color = fadeColor;		
		InvokeRepeating ("FadeIn", startTime, fadeTimeInterval);
	}
	
	void FadeIn()
	{
		fadeColor.a += 0.01f;
		
		// Alpha passes 1 after about 101 steps, so clamping it keeps it from overshooting.
		if (fadeColor.a > 1.0f)
		{
			fadeColor.a = 1.0f;	
			CancelInvoke ("FadeIn");
		}
		
		GetComponent<Renderer>().material.color = fadeColor;
	}
	
	
}

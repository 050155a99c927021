using UnityEngine;

public class flipTexture : MonoBehaviour {
	
	// Use this for initialization
	public void Start () {
		// A scale of -1 on both axes turns the texture upside down and mirrors it.
		GetComponent<Renderer> ().material.SetTextureScale ("_MainTex", new Vector2 (-1,-1));
	}
}

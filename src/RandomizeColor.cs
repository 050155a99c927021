using UnityEngine;

public class RandomizeColor : MonoBehaviour {
	private GUITexture me;
	private float count = 0;

	// Use this for initialization
	void Start () {
		me = this.gameObject.GetComponent<GUITexture>();
	}
	
	// Update is called once per frame
	void Update () {
		if(me!=null){
			count += Time.deltaTime;
			// Roughly every 0.1 s pick a colour with channels in 0.1–0.9; alpha stays 1.
			if(count > 0.1f){
				count = 0;
				me.color = new Color(Random.Range(0.1f, 0.9f),Random.Range(0.1f, 0.9f),Random.Range(0.1f, 0.9f));
			}
		}
	}
}

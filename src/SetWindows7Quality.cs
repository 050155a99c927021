using UnityEngine;
using MadLevelManager;

public class SetWindows7Quality : MonoBehaviour {

	// Use this for initialization
	void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {

        
    }

    
}

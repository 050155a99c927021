using UnityEngine;

public class AutoRotate : MonoBehaviour {
	
	// Update is called once per frame
	private void Update () {
		// Spins about world up at 50 degrees per second, whatever the frame rate.
		transform.Rotate(Vector3.up, Time.deltaTime * 50, Space.World);
	}

}

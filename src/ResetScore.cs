/*
 * Resets the MadLevelManager profile, then saves the cleared state.
 */
using UnityEngine;
using MadLevelManager;

public class ResetScore : MonoBehaviour {

	public void ResetAllScores(){
		MadLevelProfile.Reset();
		MadLevelProfile.Save();
	}
}

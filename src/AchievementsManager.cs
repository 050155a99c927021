using UnityEngine;
using MadLevelManager;

/// <summary>
/// Reports a world's achievement once every level of that world is completed.
/// </summary>
public class AchievementsManager : MonoBehaviour {

	private const int LEVELS_PER_WORLD = 80;

	// your achievement IDs, one per world
	private static readonly string[] worldAchievements = {
		"YOUR_ACHIEVEMENT_ID_WORLD_1",
		"YOUR_ACHIEVEMENT_ID_WORLD_2",
		"YOUR_ACHIEVEMENT_ID_WORLD_3",
		"YOUR_ACHIEVEMENT_ID_WORLD_4",
		"YOUR_ACHIEVEMENT_ID_WORLD_5",
		"YOUR_ACHIEVEMENT_ID_WORLD_6",
		"YOUR_ACHIEVEMENT_ID_WORLD_7",
		"YOUR_ACHIEVEMENT_ID_WORLD_8"
	};

	/// <summary>
	/// Called by PauseResetScript through SendMessage after a won level's score is saved. Levels
	/// are named "chapter-level", both counted from 1, e.g. "3-80".
	/// </summary>
	public void CheckWorldsAchievements() {
		int chapter = GameGUI.globalChapter;

		for (int level = 1; level <= LEVELS_PER_WORLD; level++) {
			if (!MadLevelProfile.IsCompleted((chapter + 1) + "-" + level)) {
				return;
			}
		}

		Social.ReportProgress(worldAchievements[chapter], 100.0, (bool success) => {
			Debug.Log("World " + (chapter + 1) + " achievement reported: " + success);
		});
	}
}

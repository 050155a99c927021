using Xunit;

public class SmokeTest
{
	[Fact]
	public void MainMenuStarts()
	{
		Play.Start();
		Play.Do("wait 3", "key Return", "wait 1");
		Assert.Equal("WorldsScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Play.NoErrors();
	}
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	public MenuTests()
	{
		Player.Reset ();
		MainMenuScene.IsgameStarted = false;
	}

	static void Frames(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.1f) {
			Player.Frame (0.1f);
		}
	}

	static void Click(string button)
	{
		Player.mousePosition = GameObject.Find (button).transform.position;
		Player.mouseDown = true;
		Player.Frame (0.1f);
	}

	[Fact]
	public void FirstStartStoresBus1AndPlayLoadsLevelSelectionAfterSplash()
	{
		Player.Scenes = Scenes.Build;
		Application.LoadLevel (0);
		Player.Frame (0);

		Frames (1.5f);
		Assert.Equal ("Bus1", PlayerPrefs.GetString ("Carname"));
		Assert.Null (GameObject.Find ("Play"));
		Frames (0.6f);
		Click ("Play");
		Assert.Equal (1, Application.loadedLevel);
	}
}

using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	[Fact]
	public void FirstStartStoresBus1AndPlayLoadsLevelSelectionAfterSplash()
	{
		Play.Load (0);
		Play.Frames (1.5f);
		Assert.Equal ("Bus1", PlayerPrefs.GetString ("Carname"));
		Assert.Null (GameObject.Find ("Play"));
		Play.Frames (0.6f);
		Play.Click ("Play");
		Assert.Equal (1, Application.loadedLevel);
	}
}

/*
 * Checks the start scene's logo sounds, its automatic switch to the login scene, and when a tap
 * may skip ahead.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LogoPlaysItsSoundsThenTheLoginSceneLoadsByItself()
	{
		var start = Flow<StartUseMainFlow>();
		Do("wait 3");
		Assert.Equal(0, Engine.CurrentScene);
		Assert.Equal(5, start.SELogo1.playCount);
		Assert.Equal(1, start.SELogo2.playCount);
		Do("wait 2.1");
		Assert.Equal(1, Engine.CurrentScene);
		Assert.NotNull(Flow<LoginUseMainFlow>());
		Assert.NotNull(GameObject.Find("Master"));
		Assert.NotNull(GameObject.Find("DataMaster"));
	}

	[Fact]
	public void ATapSkipsTheLogoOnlyAfterItsFirstSteps()
	{
		Do("tap", "wait 0.1");
		Assert.Equal(0, Engine.CurrentScene);
		// A tap after 0.4 in total waited skips to scene 1, where the first tap at 0 did not.
		Do("wait 0.3", "tap", "wait 0.1");
		Assert.Equal(1, Engine.CurrentScene);
	}
}

using UnityEngine;
using Xunit;

public class LoadingTests
{
	[Fact]
	public void LaunchShowsTheSplashThenTheTitleAndATapGoesOn()
	{
		using (Play play = new Play("server"))
		{
			play.Do("wait 1");
			Assert.Contains("relianceLogo", play.Screen());
			play.Do("wait 8");
			Assert.Contains("Tap to Continue", play.Screen());
			play.Do("tap 540 1000");
			Assert.Contains("\"Accept\"", play.Screen());
			Assert.DoesNotContain("Tap to Continue", play.Screen());
		}
	}
}

/*
 * Tests the game-over screen. GameOver brings a returning player home, online or offline, then
 * seeds a top score and three neighbours' scores and distances. It turns off the menu background
 * and camera, loads gameOverScene and waits a tenth of a second. Each test then clicks the
 * screen's buttons and checks preferences, the web view and the printed log. Disposing each Play
 * stops its server and deletes its prefs file.
 */
using UnityEngine;
using Xunit;

public class GameOverTests
{
	static Play GameOver(bool online)
	{
		Play play = Play.AtHome(online);
		PlayerPrefs.SetInt("totalNeighbours", 3);
		PlayerPrefs.SetInt("TopScore", 1000);
		PlayerPrefs.SetInt("PlayerScore1", 500);
		PlayerPrefs.SetFloat("PlayerDist1", 2.5f);
		PlayerPrefs.SetInt("PlayerScore2", 1500);
		PlayerPrefs.SetFloat("PlayerDist2", 9f);
		PlayerPrefs.SetInt("PlayerScore3", 800);
		PlayerPrefs.SetFloat("PlayerDist3", 4f);
		// These are turned off here so the first test can show that opening the screen turns them
		// back on.
		loadingScript.levelBGObj.SetActive(false);
		loadingScript.menuCam.enabled = false;
		play.Do("load gameOverScene", "wait 0.1");
		return play;
	}

	[Fact]
	public void OpeningRestoresTheMenuSetsMaxDistanceLoadsAchievementsAndPlacesTheMap()
	{
		using (Play play = GameOver(false))
		{
			Assert.True(loadingScript.menuCam.enabled);
			Assert.True(loadingScript.levelBGObj.activeSelf);
			// The expected 4 equals PlayerDist3, the third neighbour's distance, not the largest
			// seeded distance (9).
			Assert.Equal(4f, PlayerPrefs.GetFloat("MaxDistance"));
			Assert.Equal(1, PlayerPrefs.GetInt("achvFirstTime"));
			Assert.Equal(0, PlayerPrefs.GetInt("achv11"));
			Assert.Contains("Buy a new car", play.Log);
			Assert.True(WebViewObject.Instance.visibility);
			Assert.Equal(450, WebViewObject.Instance.margins[3]);
			Assert.Contains("\"Share\"", play.Screen());
		}
	}

	[Fact]
	public void ShareLogsInFirstThenOpensTheShareDialog()
	{
		using (Play play = GameOver(true))
		{
			play.Do("click Share", "wait 0.5");
			Assert.True(loadingScript.isLoggedInFB);
			Assert.Equal(0, PlayerPrefs.GetInt("POSTONWALL"));
			play.Do("click Share", "wait 0.1");
			Assert.Equal(1, PlayerPrefs.GetInt("POSTONWALL"));
		}
	}

	[Fact]
	public void HomeClearsTheRunAsksForAnAdOnAlternateVisitsAndGoesHome()
	{
		using (Play play = GameOver(true))
		{
			PlayerPrefs.SetInt("Score", 900);
			PlayerPrefs.SetInt("Retries", 2);
			string log = play.Do("click Home", "wait 0.1");
			Assert.Contains("onVungleAdvertAvailable", log);
			Assert.Equal(0, PlayerPrefs.GetInt("Score"));
			Assert.Equal(0, PlayerPrefs.GetInt("Retries"));
			// gameOverAd switches between 1 and 0 on each Home click, so only every other visit
			// ends with it set; the reload and second Home below check the 0.
			Assert.Equal(1, PlayerPrefs.GetInt("gameOverAd"));
			Assert.False(WebViewObject.Instance.visibility);
			Assert.Contains("[scene] homeScene", log);
			play.Do("load gameOverScene", "wait 0.1", "click Home", "wait 0.1");
			Assert.Equal(0, PlayerPrefs.GetInt("gameOverAd"));
		}
	}
}

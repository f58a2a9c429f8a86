using System;
using UnityEngine;
using Xunit;

public class HomeTests
{
	/// <summary>
	/// This is the audio source of the object tagged gamemusic; the story test reads its volume,
	/// which drops to 0.25 while a voice line plays and goes back to 1 afterwards.
	/// </summary>
	static AudioSource Music { get { return GameObject.FindGameObjectWithTag("gamemusic").audio; } }

	[Fact]
	public void TheStoryPlaysOnceWithItsVoicesOverLoweredMusic()
	{
		using (Play play = new Play())
		{
			play.Offline();
			Assert.Contains("Sir we have Intel", play.Screen());
			// Each tap lands near the centre of the default 1080x1920 screen and moves the story
			// on by one panel.
			string log = play.Do("tap 540 1000");
			Assert.Contains("[sound] gamesoundfx: cutscene1audio", log);
			Assert.Equal(0.25f, Music.volume);
			Assert.Contains("Kuttooh ka jhund", play.Screen());
			play.Do("tap 540 1000");
			Assert.Equal(1f, Music.volume);
			log = play.Do("tap 540 1000", "tap 540 1000");
			Assert.Contains("cutscene2audio", log);
			Assert.Contains("cutscene3audio", log);
			Assert.Contains("Jisme hai dum", play.Screen());
			play.Do("tap 540 1000");
			Assert.Equal(1f, Music.volume);
			Assert.Equal(1, PlayerPrefs.GetInt("STORYMODE"));
			// Once STORYMODE is 1, the story background is gone, and reloading homeScene does not
			// bring it back.
			Assert.DoesNotContain("storyBG", play.Screen());
			play.Do("load homeScene", "wait 0.1");
			Assert.DoesNotContain("storyBG", play.Screen());
		}
	}

	[Fact]
	public void TheTopBarTutorialShowsOnceAndATapDismissesIt()
	{
		using (Play play = new Play())
		{
			PlayerPrefs.SetInt("STORYMODE", 1);
			play.Offline();
			play.Do("wait 3");
			Assert.Contains("tutorial_topbar", play.Screen());
			// The PLAY button is not drawn while the top-bar tutorial is up; tutorialStatus_topbar
			// at -1 marks the tutorial as seen for later loads.
			Assert.DoesNotContain("\"PLAY\"", play.Screen());
			play.Do("tap 540 1000", "wait 0.1");
			Assert.DoesNotContain("tutorial_topbar", play.Screen());
			Assert.Contains("\"PLAY\"", play.Screen());
			Assert.Equal(-1, PlayerPrefs.GetInt("tutorialStatus_topbar"));
			play.Do("load homeScene", "wait 3");
			Assert.DoesNotContain("tutorial_topbar", play.Screen());
		}
	}

	[Fact]
	public void PlaySlidesOutThenOpensTheChallengesOnlineOrTheUpgradesOffline()
	{
		using (Play play = Play.AtHome(true))
		{
			play.Do("click PLAY", "wait 0.5");
			// Half a second after the click the scene is still homeScene, because the slide-out
			// runs first; the scene change arrives within the next two seconds.
			Assert.Equal("homeScene", Application.loadedLevelName);
			string log = play.Do("wait 2");
			Assert.Contains("[scene] challengeScene", log);
		}
		using (Play play = Play.AtHome(false))
		{
			string log = play.Do("click PLAY", "wait 3");
			Assert.Contains("[scene] upgradesScene", log);
		}
	}

	[Fact]
	public void TheMenuButtonsOpenTheirScenesOnlineAndTheOfflineScreenOffline()
	{
		using (Play play = Play.AtHome(true))
		{
			// The alert is raised by hand, so the next frame draws its icon, and opening the
			// challenge log must clear it back to 0.
			loadingScript.notifications_alert = 1;
			play.Do("wait 0.1");
			Assert.Contains("notif_alert", play.Screen());
			Assert.Contains("[open url] http://www.rooshinteractive.com", play.Do("click infoIcon"));
			Assert.Contains("[scene] leaderBoardScene", play.Do("click leaderBoardTexture", "wait 9"));
			play.Do("load homeScene", "wait 1");
			Assert.Contains("[scene] challengeLogScene", play.Do("click logIcon", "wait 0.1"));
			Assert.Equal(0, loadingScript.notifications_alert);
		}
		// Offline, the log icon stays on homeScene and shows the Try Again screen instead.
		using (Play play = Play.AtHome(false))
		{
			play.Do("click logIcon");
			Assert.Contains("\"Try Again\"", play.Screen());
			Assert.Equal("homeScene", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheWelcomeBannerRisesAfterFacebookLogin()
	{
		using (Play play = Play.AtHome(true, "GPG_NAME=Singham"))
		{
			play.Do("click fbicon", "wait 6");
			// The box's printed rectangle starts at x 0, y 1770 once the banner has finished
			// rising, six seconds after the login click.
			Assert.Contains("Box \"Welcome Singham\" (0,1770", play.Screen());
		}
	}
}

/*
 * Exercises the game's online services end to end through the Play harness: Facebook login, push
 * registration, Play Games sign-in, the recommendation banner, the map web view, ads, challenges
 * and score reports. Each test opens a Play in a using block, drives it with Do commands whose
 * returned log it searches, then checks PlayerPrefs and static loadingScript fields. Some tests
 * stop play.server to force failures and count the logged retries. Get reads the test game server
 * directly, at the address in the GAME_SERVER environment variable, to see what the game sent.
 */
using System;
using System.Net.Http;
using Prime31;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	// Online, with a recommendation last shown 20 minutes ago.
	static Play Recommending()
	{
		// The prefs are written before Online, so the launch already sees story mode and a
		// LastAdTime 20 minutes back, more than the fifteen minutes the recommendation tests rely
		// on.
		Play play = new Play("server", "RECO_GAME_ID=com.example.racer", "RECO_GAME_URL=http://games.example/racer");
		PlayerPrefs.SetInt("STORYMODE", 1);
		// The time is stored as the string of DateTime.ToBinary, so it must be read back the same
		// way.
		PlayerPrefs.SetString("LastAdTime", DateTime.Now.AddMinutes(-20).ToBinary().ToString());
		play.Online();
		return play;
	}

	static string Get(string path)
	{
		// Blocks on Result, and the path is appended to GAME_SERVER unchanged, so it must begin
		// with a slash.
		return new HttpClient().GetStringAsync(Environment.GetEnvironmentVariable("GAME_SERVER") + path).Result;
	}

	[Fact]
	public void FacebookLoginFetchesTheAccountAndTheHomeButtonLogsOut()
	{
		// Only friends flagged 1 are uploaded: from 111=1,222=0,333=1 the request carries
		// uff=111~333~ and FBFriendList stores the same, while Total Friends still counts all
		// three.
		using (Play play = Play.AtHome(true, "FB_ID=4242", "FB_NAME=Bajirao", "FB_FRIENDS=111=1,222=0,333=1"))
		{
			string log = play.Do("click fbicon", "wait 0.5");
			Assert.Contains("Successfully logged in to Facebook", log);
			Assert.Contains("Got profile picture", log);
			Assert.Contains("Total Friends:3", log);
			Assert.Contains("/updateFriends?uid=1000&uff=111~333~", log);
			Assert.Contains("updatedFBFriends--------> SUCCESS", log);
			Assert.Equal("111~333~", PlayerPrefs.GetString("FBFriendList"));
			Assert.True(loadingScript.isLoggedInFB);
			Assert.Equal("4242", loadingScript.profile_fb_user_id);
			Assert.Equal("Bajirao", PlayerPrefs.GetString("ProfileNameS"));
			Assert.Equal("profile 4242", loadingScript.profile_pic.name);
			// Clicking the icon in its logged-in form logs out and restores the plain fbicon.
			play.Do("click fbiconsel");
			Assert.False(loadingScript.isLoggedInFB);
			Assert.Equal("fbicon", loadingScript.fbIcon.name);
		}
	}

	[Fact]
	public void ThePushRegistrationIsStoredAndAMessageShowsAsAToast()
	{
		using (Play play = new Play())
		{
			play.Do("wait 0.1");
			// Registration happens at launch, within the first 0.1 seconds.
			Assert.StartsWith("gcm-", PlayerPrefs.GetString("Regid"));
			// The underscore in Beat_800 keeps the text a single push field.
			string log = play.Do("push content_title=Challenge content_text=Beat_800");
			Assert.Contains("[toast] Challenge", log);
			Assert.Contains("Beat_800", log);
		}
	}

	[Fact]
	public void PlayGamesSignsInAtLaunchAndTheLeaderboardGivesItsRank()
	{
		using (Play play = new Play("server", "GPG_ID=g77", "GPG_NAME=Singham"))
		{
			// Online returns the launch log, in which the sign-in id is sent as the ugc query
			// field.
			Assert.Contains("&ugc=g77&", play.Online());
			Assert.Equal("Singham", PlayerPrefs.GetString("ProfileNameS"));
			Assert.Equal("g77", PlayerPrefs.GetString("GameCenterIDS"));
			// One leaderboard row comes back, holding this player, who is ranked 1.
			Assert.Equal(1, PlayerPrefs.GetInt("leaderBoardData"));
			Assert.Equal("Singham", loadingScript.leaderBoardData[0, 1]);
			Assert.Equal("1", PlayerPrefs.GetString("Rank"));
		}
	}

	[Fact]
	public void TheRecommendationShowsOnHomeAfterFifteenMinutesAndOpensItsUrl()
	{
		using (Play play = Recommending())
		{
			Assert.Equal("com.example.racer", PlayerPrefs.GetString("LastAd"));
			Assert.Equal(1, loadingScript.recommendationLoaded);
			Assert.Contains("Games we like", play.Screen());
			// The tap opens the stored URL and turns the banner off; checkForRecommendation is
			// false afterwards because one has just been shown.
			string log = play.Do("tap 540 1000");
			Assert.Contains("[open url] http://games.example/racer", log);
			Assert.False(loadingScript.showRecommendation);
			Assert.False(loadingScript.checkForRecommendation());
		}
	}

	[Fact]
	public void TheRecommendationCrossClosesItAndARecentOneStaysHidden()
	{
		using (Play play = Recommending())
		{
			string log = play.Do("click crossIcon");
			Assert.Contains("Clicked cross", log);
			Assert.DoesNotContain("[open url]", log);
			Assert.DoesNotContain("Games we like", play.Screen());
			// Forcing recommendationLoaded back to 1 leaves only the last-shown time to keep the
			// banner hidden on the reload.
			loadingScript.recommendationLoaded = 1;
			play.Do("load homeScene", "wait 0.1");
			Assert.DoesNotContain("Games we like", play.Screen());
		}
	}

	[Fact]
	public void AFailedRecommendationIsRetriedThreeTimes()
	{
		using (Play play = Play.AtHome(true))
		{
			// With the server stopped, each getRecommendation request fails; the log shows three
			// attempts in all.
			play.server.Stop();
			Play.Find<loadingScript>().getRecommendation();
			string log = play.Do("wait 0.5");
			// Splitting on the marker gives one more piece than there are occurrences, hence the
			// minus one.
			Assert.Equal(3, log.Split("getRecommendation@url").Length - 1);
		}
	}

	[Fact]
	public void TheProfileButtonSetsUpTheMapForTheScreen()
	{
		using (Play play = Play.AtHome(true))
		{
			string log = play.Do("click aboutIcon", "wait 9");
			// The expected URL is built from the stored ult and ulo floats, so the test holds
			// whatever coordinates the launch saved.
			Assert.Contains("[webview] load http://game-server.example/Map?uid=1000&ult=" + PlayerPrefs.GetFloat("ult") + "&ulo=" + PlayerPrefs.GetFloat("ulo") + "&wth=1080&hgt=1450&dst=420&pub=0", log);
			Assert.Contains("[scene] profileScene", log);
		}
	}

	[Fact]
	public void AMapChallengeStoresTheOpponentAndStartsARaceAndALinkOpens()
	{
		using (Play play = Play.AtHome(true))
		{
			play.Do("load gameOverScene", "wait 0.1");
			Assert.True(WebViewObject.Instance.visibility);
			// A web command plays the page calling the game; a link is passed on to be opened.
			string log = play.Do("web /link url=http://game-server.example/profile?uid=7");
			Assert.Contains("[open url] http://game-server.example/profile?uid=7", log);
			log = play.Do("web /challenge index=1001 state=1 score=700 cid=9", "wait 4");
			Assert.Equal(700, PlayerPrefs.GetInt("Op_Score"));
			Assert.Equal(1001, PlayerPrefs.GetInt("Op_id"));
			Assert.Equal(9, PlayerPrefs.GetInt("Ch_id"));
			Assert.Contains("[scene] ingameScene", log);
		}
	}

	[Fact]
	public void AMapChallengeAtGameOverAfterARaceStartsTheNextRace()
	{
		using (Play play = Play.AtHome(true))
		{
			// A race is run first, so the challenge arrives at a game over that follows a race.
			play.Do("load upgradesScene", "wait 1", "click Race  1", "wait 3.4", "load gameOverScene", "wait 0.1");
			string log = play.Do("web /challenge index=1000 state=0 score=500 cid=7", "wait 4");
			Assert.Contains("[scene] ingameScene", log);
		}
	}

	[Fact]
	public void AWatchedAdAddsAFuelOrMarksTheFreeRepair()
	{
		using (Play play = Play.AtHome(true))
		{
			loadingScript.triggerFBForFuel();
			// triggerFBForFuel leaves 4 fuel; the watched ad brings it to 5.
			play.Do("tap 1000 50", "wait 1");
			play.Do("click Watch Ad", "wait 0.1");
			Assert.Equal(5, PlayerPrefs.GetInt("TotalFuel"));
			// RespawnHud asks for the repair offer on every GUI pass, which puts the Repair
			// buttons on screen.
			new GameObject("hud").AddComponent<RespawnHud>();
			play.Do("wait 0.1", "click Repair for Free", "wait 0.1");
			Assert.Equal(1, Play.Find<loadingScript>().respawnInAppStatus);
			// An ad closed before four fifths of it played repairs nothing.
			loadingScript.respawnWatchAdClicked = true;
			Play.Find<loadingScript>().watchedVungleAd("0.5");
			Assert.Equal(2, Play.Find<loadingScript>().respawnInAppStatus);
		}
	}

	[Fact]
	public void WithNoAdNeitherTheWatchAdNorTheFreeRepairShows()
	{
		using (Play play = Play.AtHome(true, "AD_READY=0"))
		{
			loadingScript.triggerFBForFuel();
			play.Do("tap 1000 50", "wait 1");
			Assert.DoesNotContain("Watch Ad", play.Screen());
			Assert.Contains("Buy Fuel", play.Screen());
			new GameObject("hud").AddComponent<RespawnHud>();
			play.Do("wait 0.1");
			Assert.DoesNotContain("Repair for Free", play.Screen());
			Assert.Contains("Repair for CASH", play.Screen());
		}
	}

	[Fact]
	public void TheRaceResultAndTheProfileAreReportedToTheServer()
	{
		using (Play play = Play.AtHome(true))
		{
			// Registers a second user on the test server; the race report is then logged under
			// Op_id 1001, where getLog finds the 1200 score.
			Get("/rooshsociallayer?udm=rival&unm=Rival");
			PlayerPrefs.SetInt("Score", 1200);
			PlayerPrefs.SetInt("Op_Score", 800);
			PlayerPrefs.SetInt("Op_id", 1001);
			PlayerPrefs.SetInt("Loot", 50);
			Play.Find<loadingScript>().updateScore();
			play.Do("wait 0.1");
			Assert.Equal(50, loadingScript.profile_user_xp);
			Assert.Contains("\"score\":1200", Get("/getLog?uid=1001"));
			loadingScript.profile_user_level = 3;
			Play.Find<loadingScript>().updateProfile();
			play.Do("wait 0.1");
			// Fields 2 to 7 of the stored profile must hold 1, 1, 0, the 1200 score, level 3 and
			// 50 xp.
			string[] profile = Get("/getProfile?uid=1000").Split('~');
			Assert.Equal("1~1~0~1200~3~50", string.Join("~", profile, 2, 6));
		}
	}

	[Fact]
	public void AFailedReportIsRetried()
	{
		using (Play play = Play.AtHome(true))
		{
			play.server.Stop();
			PlayerPrefs.SetInt("Score", 1200);
			PlayerPrefs.SetInt("Loot", 50);
			Play.Find<loadingScript>().updateScore();
			string log = play.Do("wait 0.2");
			// Four failed score reports are logged, yet xp rises by the 50 loot only once.
			Assert.Equal(4, log.Split("updatedScore--------> ERROR").Length - 1);
			// The retries send the same report: the loot counts once.
			Assert.Equal(50, loadingScript.profile_user_xp);
			Play.Find<loadingScript>().updateProfile();
			log = play.Do("wait 0.5");
			Assert.Equal(3, log.Split("Update Profile").Length - 1);
		}
	}
}

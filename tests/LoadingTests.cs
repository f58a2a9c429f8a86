using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using Xunit;

public class LoadingTests
{
	[Fact]
	public void LaunchShowsTheSplashThenTheTitleAndATapGoesOn()
	{
		using (Play play = new Play("server"))
		{
			// The splash logo is up after one second, and the title's tap prompt by nine.
			play.Do("wait 1");
			Assert.Contains("relianceLogo", play.Screen());
			play.Do("wait 8");
			Assert.Contains("Tap to Continue", play.Screen());
			play.Do("tap 540 1000");
			Assert.Contains("\"Accept\"", play.Screen());
			Assert.DoesNotContain("Tap to Continue", play.Screen());
		}
	}

	[Fact]
	public void OfflinePlaysTheOfflineProfileAndGoesHome()
	{
		using (Play play = new Play())
		{
			// With no server running, the tap after the title ends at the Offline choice instead
			// of the location prompt.
			play.Do("wait 9", "tap 540 1000");
			Assert.Contains("\"Offline\"", play.Screen());
			string log = play.Do("click Offline", "wait 1");
			Assert.Contains("[scene] homeScene", log);
			Assert.True(loadingScript.isOffline);
			Assert.Equal("Racer", loadingScript.profile_name);
			// The offline profile gets IdS 1, while a server registration below gets 1000.
			Assert.Equal(1, PlayerPrefs.GetInt("IdS"));
		}
	}

	[Fact]
	public void TryAgainChecksTheNetworkAgain()
	{
		using (Play play = new Play())
		{
			play.Do("wait 9", "tap 540 1000", "click Try Again");
			Assert.Contains("\"Offline\"", play.Screen());
			// StartServer sets GAME_SERVER partway through; the next WWW reads it when it is
			// built, so the second Try Again reaches the server and the location prompt appears.
			play.StartServer();
			play.Do("click Try Again", "wait 0.1");
			Assert.Contains("\"Accept\"", play.Screen());
			Assert.False(loadingScript.isOffline);
		}
	}

	[Fact]
	public void AcceptRegistersWithTheDeviceLocationLoadsTheProfileAndGoesHome()
	{
		using (Play play = new Play("server", "LOCATION=19.07,72.87", "GPG_NAME=Singham"))
		{
			string log = play.Online("Accept");
			// The LOCATION setting makes the location service run with these coordinates, and the
			// registration carries them as the ult and ulo query parameters.
			Assert.Contains("ult=19.07&ulo=72.87", log);
			// The registration, which carries the Facebook token when signed in, goes over TLS.
			Assert.Contains("<<https://game-server.example/rooshsociallayer?", log);
			Assert.Contains("[scene] homeScene", log);
			Assert.Equal(1000, PlayerPrefs.GetInt("IdS"));
			Assert.Equal("Singham", loadingScript.profile_name);
			Assert.Equal(2, loadingScript.profile_error);
			Assert.Contains("getRecco", log);
		}
	}

	[Fact]
	public void RandomRegistersAtARandomPlaceAndTheChallengeLogRaisesTheAlert()
	{
		using (Play play = new Play("server"))
		{
			play.Online();
			// A Random registration stores its coordinates as ult and ulo prefs; the nonzero check
			// shows that a place was actually picked.
			float lat = PlayerPrefs.GetFloat("ult"), lon = PlayerPrefs.GetFloat("ulo");
			Assert.InRange(lat, -90f, 90f);
			Assert.InRange(lon, -180f, 180f);
			Assert.NotEqual(0f, lat);
			Assert.Equal(0, loadingScript.notifications_alert);
			// Another player reports a race against this one; the next profile load sees it.
			new System.Net.Http.HttpClient().GetStringAsync(Environment.GetEnvironmentVariable("GAME_SERVER") + "/rooshsociallayer?udm=other&unm=Rival").Wait();
			// This session report names this player as the opponent (oid 1000) with score 900,
			// which the assertions below read back after the profile reloads.
			new System.Net.Http.HttpClient().GetStringAsync(Environment.GetEnvironmentVariable("GAME_SERVER") + "/sessionStatus?uid=1001&usc=900&oid=1000&ulv=1&lot=30&urs=0").Wait();
			// A pause followed by a resume makes the game load the profile again, which is when it
			// sees the new report.
			play.Do("pause", "resume", "wait 0.1");
			Assert.Equal(1, loadingScript.notifications_alert);
			Assert.Equal("Rival", loadingScript.opponent_name[0]);
			Assert.Equal(900, loadingScript.opponent_score[0]);
		}
	}

	[Fact]
	public void ThreeFailedRegistrationsGiveTheOfflineScreen()
	{
		using (Play play = new Play("server"))
		{
			play.Do("wait 9", "tap 540 1000");
			play.server.Stop();
			string log = play.Do("click Random", "wait 1");
			Assert.Contains("RegisterNewUserFailure2", log);
			Assert.Contains("\"Offline\"", play.Screen());
			// IdS stays 0 because no registration succeeded.
			Assert.Equal(0, PlayerPrefs.GetInt("IdS"));
		}
	}

	[Fact]
	public void ThreeFailedLogCallsGiveTheErrorMessageWhoseOkGoesHome()
	{
		using (Play play = new Play("server"))
		{
			play.Do("wait 9", "tap 540 1000", "click Random");
			// The server is stopped only after Random, so registration has already succeeded and
			// only the later log calls fail.
			play.server.Stop();
			play.Do("wait 1");
			Assert.Contains("Unable to connect to Mothership. Try again.", play.Screen());
			string log = play.Do("click OK", "wait 0.1");
			Assert.Contains("Registering Call 5", log);
			Assert.Contains("[scene] homeScene", log);
		}
	}

	[Fact]
	public void TheFirstLaunchGivesTheStarterPackOnceAndTheTopBarShowsIt()
	{
		using (Play play = new Play())
		{
			play.Offline();
			Assert.Equal(500, PlayerPrefs.GetInt("TotalGold"));
			Assert.Equal(5, PlayerPrefs.GetInt("TotalGems"));
			Assert.Equal(5, PlayerPrefs.GetInt("TotalFuel"));
			// The starter pack gives 500 gold; taking 100 leaves 400, which the top bar shows once
			// the five taps have passed the story.
			loadingScript.deductFromTotalGoldCoins(100);
			play.Do("tap 540 1000", "tap 540 1000", "tap 540 1000", "tap 540 1000", "tap 540 1000", "wait 1");
			Assert.Contains("Label \"400\"", play.Screen());
		}
		using (Play play = new Play())
		{
			// FirstTimeKeyValues at 1 marks the pack as already given, so this fresh launch, with
			// its empty prefs file, reads 0 gold.
			PlayerPrefs.SetInt("FirstTimeKeyValues", 1);
			play.Do("wait 1");
			Assert.Equal(0, loadingScript.getTotalGoldCoins());
		}
	}

	[Fact]
	public void TappingTheTopBarOpensAndClosesThePanels()
	{
		using (Play play = new Play())
		{
			PlayerPrefs.SetInt("STORYMODE", 1);
			PlayerPrefs.SetInt("tutorialStatus_topbar", -1);
			play.Offline();
			// The taps at y 50 hit the top bar: x 100 opens gold, x 500 cash and x 1000 fuel, and
			// a second tap on the same place closes its panel.
			play.Do("wait 1", "tap 100 50");
			Assert.Contains("goldPurchaseBG", play.Screen());
			play.Do("wait 1", "tap 100 50");
			Assert.DoesNotContain("goldPurchaseBG", play.Screen());
			play.Do("wait 1", "tap 500 50");
			Assert.Contains("cashPurchaseBG", play.Screen());
			// Escape closes the open panel without raising the exit prompt.
			play.Do("key Escape");
			Assert.DoesNotContain("cashPurchaseBG", play.Screen());
			Assert.False(loadingScript.showExit);
			play.Do("wait 1", "tap 1000 50", "wait 1");
			Assert.Contains("Full Tank!", play.Screen());
		}
	}
}

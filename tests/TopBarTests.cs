/*
 * Tests the top-bar panels and shared menu code of loadingScript: fuel and gold packs and the
 * crash repair through IAP billing, where a purchase stays unpaid unless
 * letNextPurchaseSucceedForTest is called first. It also covers fuel refill over time and across a
 * pause and relaunch, the exit and leave-session prompts, and progress bar widths. RespawnHud
 * plays the race HUD's part by asking for the repair offer on every GUI pass.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Prime31;
using UnityEngine;
using Xunit;

// What the race HUD does at a crash: offers the repair.
public class RespawnHud : MonoBehaviour
{
	/// <summary>
	/// Passed straight to showInAppForRespawn; a value of 2 makes the repair buy nitrorush_cash_2.
	/// </summary>
	public int retries;

	void OnGUI()
	{
		// Runs on every GUI pass, so the offer is drawn again each frame while the object exists.
		Play.Find<loadingScript>().showInAppForRespawn(retries);
	}
}

public class TopBarTests
{
	[Fact]
	public void FuelAndGoldPacksGoThroughBillingAndOnlyAPaidOneAdds()
	{
		using (Play play = Play.AtHome(false))
		{
			loadingScript.triggerFBForFuel();
			play.Do("tap 1000 50", "wait 1");
			string log = play.Do("click Buy Fuel", "wait 0.1");
			// Without the test switch the purchase stays unpaid, a failure dialog shows and fuel
			// stays at 4; the paid retry adds 5, giving 9.
			Assert.Contains("[billing] purchase nitrorush_cash_1: unpaid", log);
			Assert.Contains("showPurchaseFailureDialog", log);
			Assert.Equal(4, PlayerPrefs.GetInt("TotalFuel"));
			IAP.letNextPurchaseSucceedForTest();
			play.Do("click Buy Fuel", "wait 0.1");
			Assert.Equal(9, PlayerPrefs.GetInt("TotalFuel"));

			play.Do("wait 1", "tap 100 50", "wait 1");
			IAP.letNextPurchaseSucceedForTest();
			log = play.Do("tap 490 250", "wait 0.1");
			Assert.Contains("nitrorush_gold_1: paid", log);
			Assert.Equal(1000, PlayerPrefs.GetInt("TotalGold"));
		}
	}

	[Fact]
	public void ARepairGoesThroughBillingAndAReattemptAddsWhatItBought()
	{
		using (Play play = Play.AtHome(false))
		{
			// Two retries pick the second cash product for the repair.
			new GameObject("hud").AddComponent<RespawnHud>().retries = 2;
			play.Do("wait 0.1");
			string log = play.Do("click Repair for CASH", "wait 0.1");
			Assert.Contains("nitrorush_cash_2: unpaid", log);
			Assert.Equal(0, Play.Find<loadingScript>().respawnInAppStatus);
			IAP.letNextPurchaseSucceedForTest();
			loadingScript.reattemptPurchase();
			play.Do("wait 0.1");
			// The starting 5 gems plus the 25 that the reattempted repair purchase bought.
			Assert.Equal(5 + 25, PlayerPrefs.GetInt("TotalGems"));
		}
	}

	[Fact]
	public void FuelComesBackEveryFifteenMinutesUpToAFullTank()
	{
		using (Play play = Play.AtHome(false))
		{
			loadingScript.triggerFBForFuel();
			Assert.Equal(4, PlayerPrefs.GetInt("TotalFuel"));
			play.Do("tap 1000 50", "wait 1");
			// One second into a 15-minute refill the timer reads 14:5x; 900 seconds later one fuel
			// is back, filling the tank at 5.
			Assert.Contains("Label \"14:5", play.Screen());
			play.Do("wait 900");
			Assert.Equal(5, PlayerPrefs.GetInt("TotalFuel"));
			play.Do("wait 1");
			Assert.Contains("Full Tank!", play.Screen());
		}
	}

	[Fact]
	public void FuelIsStoredOnPauseAndWorkedOutAgainAtTheNextLaunch()
	{
		using (Play play = new Play())
		{
			// Going offline 31 minutes ago at one fuel per 15 minutes refills 2, so 1 becomes 3,
			// with one minute already counted towards the next, leaving about 840 seconds.
			DateTime quit = DateTime.UtcNow.AddMinutes(-31);
			PlayerPrefs.SetInt("FirstTimeKeyValues", 1);
			PlayerPrefs.SetInt("TotalFuel", 1);
			PlayerPrefs.SetInt("OnQuitFuelYear", quit.Year);
			PlayerPrefs.SetInt("OnQuitFuelMonth", quit.Month);
			PlayerPrefs.SetInt("OnQuitFuelDay", quit.Day);
			PlayerPrefs.SetInt("OnQuitFuelHour", quit.Hour);
			PlayerPrefs.SetInt("OnQuitFuelMin", quit.Minute);
			PlayerPrefs.SetInt("OnQuitFuelSec", quit.Second);
			play.Offline();
			Assert.Equal(3, PlayerPrefs.GetInt("TotalFuel"));
			// Some real seconds of play: the quit time stored is now, not now plus the session.
			System.Threading.Thread.Sleep(2000);
			play.Do("wait 60", "pause");
			DateTime stored = new DateTime(PlayerPrefs.GetInt("OnQuitFuelYear"), PlayerPrefs.GetInt("OnQuitFuelMonth"), PlayerPrefs.GetInt("OnQuitFuelDay"),
				PlayerPrefs.GetInt("OnQuitFuelHour"), PlayerPrefs.GetInt("OnQuitFuelMin"), PlayerPrefs.GetInt("OnQuitFuelSec"));
			Assert.InRange((DateTime.UtcNow - stored).TotalSeconds, 0, 60);
			// The 838 to 841 range allows only for the real seconds slept, so the 60 simulated
			// seconds are not subtracted from the stored remainder.
			Assert.InRange(PlayerPrefs.GetInt("LastFuelMin") * 60 + PlayerPrefs.GetInt("LastFuelSec"), 838, 841);
		}
	}

	[Fact]
	public void TheExitPromptQuitsOrCloses()
	{
		using (Play play = Play.AtHome(false))
		{
			play.Do("key Escape");
			Assert.Contains("Are you sure you want to Exit?", play.Screen());
			play.Do("click No");
			Assert.DoesNotContain("Are you sure you want to Exit?", play.Screen());
			string log = play.Do("key Escape", "click Yes");
			Assert.Contains("[quit]", log);
			Assert.True(Engine.quitRequested);
		}
	}

	[Fact]
	public void LeavingTheSessionClearsTheChallengeAndGoesHome()
	{
		using (Play play = Play.AtHome(false))
		{
			PlayerPrefs.SetInt("Op_Score", 700);
			PlayerPrefs.SetInt("Score", 300);
			play.Do("load upgradesScene");
			// Setting the flag directly opens the leave-session prompt; Yes goes home and zeroes
			// both scores.
			loadingScript.showPauseConfirm = true;
			play.Do("wait 0.1");
			Assert.Contains("Leave Current Session?", play.Screen());
			string log = play.Do("click Yes", "wait 0.1");
			Assert.Contains("[scene] homeScene", log);
			Assert.Equal(0, PlayerPrefs.GetInt("Op_Score"));
			Assert.Equal(0, PlayerPrefs.GetInt("Score"));
		}
	}

	[Fact]
	public void TheProgressBarsFillInFifthsOfTheirWidth()
	{
		using (Play play = Play.AtHome(false))
		{
			int before = GUI.lastFrame.Count;
			// 510 of 850 fills three of five sections, each 166 wide (850 / 5 = 170 less 4), and
			// the last control is empty.
			loadingScript.drawProgressBar(0, 0, 850, 20, 850, 510, 5, 2, 2);
			List<GuiControl> bar = GUI.lastFrame.GetRange(before, GUI.lastFrame.Count - before);
			Assert.Equal(1 + 3 + 1, bar.Count);
			Assert.Equal(166f, bar[1].rect.width);
			Assert.Equal(0f, bar[4].rect.width, 0.5f);
			before = GUI.lastFrame.Count;
			loadingScript.drawUpgradesBar(0, 0, 850, 20, 850, 340, 5, 2, 2);
			// The first control of the upgrades bar is the value 340 plus 8.
			Assert.Equal(340f + 2 * 4, GUI.lastFrame[before].rect.width);
		}
	}
}

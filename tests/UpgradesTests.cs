/*
 * Drives the upgrades scene offline: the first-visit tutorial, buying upgrade levels with gold and
 * the last level with gems, switching cars by swipe, buying a car and starting a race. Upgrades
 * sets story mode and turns both tutorials off with -1 before Offline, then sets fuel, gold and
 * gems after it. It then loads the scene and waits a second.
 */
using UnityEngine;
using Xunit;

public class UpgradesTests
{
	static Play Upgrades(int gold = 500, int gems = 5, int fuel = 5)
	{
		Play play = new Play();
		PlayerPrefs.SetInt("STORYMODE", 1);
		PlayerPrefs.SetInt("tutorialStatus_topbar", -1);
		PlayerPrefs.SetInt("tutorialStatus_upgrade", -1);
		play.Offline();
		PlayerPrefs.SetInt("TotalFuel", fuel);
		loadingScript.setTotalGoldCoins(gold);
		loadingScript.getTotalGems(gems);
		loadingScript.fuelCount = fuel;
		play.Do("load upgradesScene", "wait 1");
		return play;
	}

	[Fact]
	public void TheUpgradeTutorialShowsOnTheFirstVisitUntilATap()
	{
		using (Play play = new Play())
		{
			PlayerPrefs.SetInt("STORYMODE", 1);
			play.Offline();
			play.Do("load upgradesScene", "wait 1");
			Assert.Contains("upgradeTutorial", play.Screen());
			play.Do("tap 540 1000");
			Assert.DoesNotContain("upgradeTutorial", play.Screen());
			Assert.Equal(-1, PlayerPrefs.GetInt("tutorialStatus_upgrade"));
		}
	}

	[Fact]
	public void UpgradesAreBoughtLevelByLevelWithGoldAndShowTheirNextGain()
	{
		using (Play play = Upgrades())
		{
			Assert.Contains("Label \"Duration 8 sec \"", play.Screen());
			// With 500 gold, the first level costs 200, leaving 300, and raises the duration from
			// 8 to 12 seconds. The next level costs 500, so the second tap only shows the funds
			// warning.
			play.Do("tap 850 995");
			Assert.Equal(1, PlayerPrefs.GetInt("Upgrade1"));
			Assert.Equal(300, PlayerPrefs.GetInt("TotalGold"));
			Assert.Contains("Label \"Duration 12 sec \"", play.Screen());
			Assert.Contains("Label \"(+4sec)\"", play.Screen());
			Assert.Contains("Button \"500\" (734,950", play.Screen());
			play.Do("tap 850 995");
			Assert.Equal(1, PlayerPrefs.GetInt("Upgrade1"));
			Assert.Equal(300, PlayerPrefs.GetInt("TotalGold"));
			Assert.Contains("Not enough funds to purchase this item.", play.Screen());
			play.Do("click OK");
			Assert.DoesNotContain("Not enough funds", play.Screen());
		}
	}

	[Fact]
	public void TheLastLevelCostsCashAndThenShowsMax()
	{
		using (Play play = Upgrades(gems: 25))
		{
			// Level 4 makes the next step the last one, priced at 20 gems: 25 becomes 5, gold
			// stays 500, and the button is replaced by the MAX label.
			PlayerPrefs.SetInt("Upgrade3", 4);
			play.Do("load upgradesScene", "wait 1");
			Assert.Contains("Button \"20\" (734,1517", play.Screen());
			Assert.Contains("gemIcon", play.Screen());
			play.Do("tap 850 1560");
			Assert.Equal(5, PlayerPrefs.GetInt("Upgrade3"));
			Assert.Equal(5, PlayerPrefs.GetInt("TotalGems"));
			Assert.Equal(500, PlayerPrefs.GetInt("TotalGold"));
			Assert.Contains("Label \"Duration  30 sec (MAX) \"", play.Screen());
			Assert.DoesNotContain("Button \"20\"", play.Screen());
		}
	}

	[Fact]
	public void SwipingSelectsTheNextCarWithItsDotStatsAndCameraAndACarCanBeBought()
	{
		using (Play play = Upgrades(gold: 5000))
		{
			Assert.Contains("Texture \"selTexture\" (432,", play.Screen());
			// A leftward swipe selects the next car, moving the dot and the menu camera. The short
			// 400 to 420 swipe changes nothing, the 4000 purchase leaves 1000 of 5000, and swiping
			// back returns to the 120-speed car.
			play.Do("swipe 800 400 300", "wait 2");
			Assert.Contains("Texture \"selTexture\" (480,", play.Screen());
			Assert.Contains("Speed      130", play.Screen());
			Assert.Contains("lockIcon", play.Screen());
			Vector3 car2 = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
			Assert.Equal(loadingScript.menuCam.transform.position.z, car2.z);
			Assert.InRange(car2.z, -17.53f + 20f - 6f - 1f, -17.53f + 20f - 6f + 1f);
			play.Do("swipe 400 420 300");
			Assert.Contains("Speed      130", play.Screen());
			play.Do("click BUY 4000");
			Assert.Equal(1, PlayerPrefs.GetInt("CarPurchased1"));
			Assert.Equal(1000, PlayerPrefs.GetInt("TotalGold"));
			Assert.DoesNotContain("lockIcon", play.Screen());
			play.Do("swipe 400 800 300");
			Assert.Contains("Speed      120", play.Screen());
		}
	}

	[Fact]
	public void RaceStoresTheOwnedCarAndLoadsTheRaceWhichSpendsAFuel()
	{
		using (Play play = Upgrades())
		{
			play.Do("swipe 800 400 300");
			// The second car isn't owned, so Race only warns; back on car 0 it stores that car's
			// 40 speed and CarNum 0, loads the race and spends one of the 5 fuel.
			play.Do("click Race  1");
			Assert.Contains("Car selected is not purchased.", play.Screen());
			play.Do("click OK", "swipe 400 800 300");
			string log = play.Do("click Race  1", "wait 4");
			Assert.Equal(40, PlayerPrefs.GetInt("Car1PROPVAL1"));
			Assert.Equal(0, PlayerPrefs.GetInt("CarNum"));
			Assert.Contains("[scene] ingameScene", log);
			Assert.Contains("Race started: car 0 speed 40", log);
			Assert.Equal(4, PlayerPrefs.GetInt("TotalFuel"));
		}
	}

	[Fact]
	public void WithoutFuelTheRaceButtonOpensTheFuelPanel()
	{
		using (Play play = Upgrades(fuel: 0))
		{
			// With no fuel, Race opens the fuel panel instead of loading the race.
			string log = play.Do("click Race  1", "wait 1");
			Assert.DoesNotContain("ingameScene", log);
			Assert.Contains("Buy Fuel", play.Screen());
		}
	}
}

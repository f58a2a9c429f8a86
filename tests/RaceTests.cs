/*
 * Tests the in-race spawner, the weather and the bosses. Race starts an offline returning player
 * who has seen the upgrade tutorial, seeds any extra prefs and starts a race from the upgrades
 * screen. Tests then wait set amounts of game time and read the printed log for spawn lines. They
 * also read the positions of objects by tag and call the spawner's public methods directly. Cars
 * not yet placed sit at z -1000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	// A race started from the upgrades screen's race button with the first car.
	static Play Race(params string[] prefs)
	{
		Play play = new Play();
		PlayerPrefs.SetInt("STORYMODE", 1);
		PlayerPrefs.SetInt("tutorialStatus_topbar", -1);
		PlayerPrefs.SetInt("tutorialStatus_upgrade", -1);
		// A NAME=value pref is stored as an int when its value parses as one and as a string
		// otherwise, so PlayerScore1=300 becomes an int and a name becomes a string.
		foreach (string p in prefs)
			if (int.TryParse(p.Split('=')[1], out int value))
				PlayerPrefs.SetInt(p.Split('=')[0], value);
			else
				PlayerPrefs.SetString(p.Split('=')[0], p.Split('=')[1]);
		play.Offline();
		// The button label has two spaces before the car number; 3.4 seconds is enough for
		// ingameScene to load.
		play.Do("load upgradesScene", "wait 1", "click Race  1", "wait 3.4");
		Assert.Equal("ingameScene", Application.loadedLevelName);
		return play;
	}

	[Fact]
	public void ARaceAfterARaceLoadsAgainAndSpendsAnotherFuel()
	{
		using (Play play = Race())
		{
			// The starter pack holds 5 fuel, so the first race leaves 4 and the second 3.
			Assert.Equal(4, PlayerPrefs.GetInt("TotalFuel"));
			string log = play.Do("load upgradesScene", "wait 1", "click Race  1", "wait 3.4");
			Assert.Contains("[scene] ingameScene", log);
			Assert.Equal(3, PlayerPrefs.GetInt("TotalFuel"));
		}
	}

	static float PlayerZ { get { return GameObject.FindGameObjectWithTag("Player").transform.position.z; } }

	/// <summary>
	/// Linq evaluates this query again on each use, so every assertion sees the cars' current
	/// positions.
	/// </summary>
	static IEnumerable<Vector3> Cars
	{
		get { return Engine.Objects.Where(o => o.tag == "opponentCar").Select(o => o.transform.position); }
	}

	[Fact]
	public void AfterThreeSecondsPatternsOfCarsComeAheadOfThePlayer()
	{
		using (Play play = Race())
		{
			play.Do("wait 3");
			Assert.All(Cars, c => Assert.Equal(-1000f, c.z));
			play.Do("wait 4");
			// After seven seconds at least one car is more than 60 ahead of the player.
			Assert.Contains(Cars, c => c.z > PlayerZ + 60f);
		}
	}

	[Fact]
	public void RainAndTheCopComeAtTenSecondsAndFogAtFifty()
	{
		using (Play play = Race())
		{
			string log = play.Do("wait 9.9");
			Assert.DoesNotContain("Rain", log);
			log = play.Do("wait 0.5");
			// Rain and the cop are absent at 9.9 seconds and present by 10.4.
			Assert.Contains("Rain for 20 s", log);
			Assert.Contains("Cop car on the chase", log);
			Assert.Contains("Fog for 10 s", play.Do("wait 40.5"));
			// The cop sits 10 behind the player; the last argument allows a difference in the
			// first decimal place.
			Assert.Equal(PlayerZ - 10f, GameObject.FindGameObjectWithTag("copai").transform.position.z, 1);
		}
	}

	/// <summary>
	/// This takes the first log line that starts with the prefix and parses the text after its last
	/// comma, trimming ')', spaces and '\r'; a line ending ", 1700)" gives 1700.
	/// </summary>
	static float FirstZ(string log, string what)
	{
		string line = log.Split('\n').First(l => l.StartsWith(what));
		return float.Parse(line.Substring(line.LastIndexOf(',') + 1).TrimEnd(')', ' ', '\r'));
	}

	[Fact]
	public void RampsAndBarricadesComeOnlyAfterAScoreOf1500()
	{
		using (Play play = Race())
		{
			string log = play.Do("wait 120");
			// A ramp lies 100 ahead of the player, a barricade 150 or 300.
			Assert.InRange(FirstZ(log, "Ramp at") - 100f, 1500f, 3000f);
			Assert.InRange(FirstZ(log, "Barricade at") - 150f, 1500f, 4500f);
		}
	}

	[Fact]
	public void BossesComeAtSixtyAndOneHundredEightySecondsAndHoldThePatterns()
	{
		using (Play play = Race())
		{
			Assert.DoesNotContain("Boss 1", play.Do("wait 59"));
			string log = play.Do("wait 6");
			Assert.Contains("Boss 1 at", log);
			Assert.Contains("[sound] gamemusic: bossaudio", log);
			// The call that brings the boss still places its pattern; then the boss holds them.
			Assert.InRange(log.Substring(log.IndexOf("Boss 1 at")).Split("Coins:").Length - 1, 0, 1);
			log = play.Do("wait 14");
			Assert.DoesNotContain("Coins:", log);
			Assert.DoesNotContain("Boss defeated", log);
			log = play.Do("wait 20");
			// No coin pattern appears between the boss's arrival and its defeat; after the defeat
			// the in-game music plays again.
			int end = log.IndexOf("Boss defeated");
			Assert.DoesNotContain("Coins:", log.Substring(0, end));
			Assert.Contains("[sound] gamemusic: ingameaudio", log.Substring(end));
			Assert.DoesNotContain("Boss 2", play.Do("wait 80"));
			Assert.Contains("Boss 2 at", play.Do("wait 15"));
		}
	}

	[Fact]
	public void RivalsScorePinsArePassedInScoreOrder()
	{
		using (Play play = Race("totalNeighbours=2", "PlayerScore1=300", "PlayerScore2=150", "PlayerName1=Amar", "PlayerName2=Bhim"))
		{
			string log = play.Do("wait 8");
			// IndexOf returns -1 when text is absent, so the check below makes sure the order test
			// is not passing on a missing line.
			Assert.True(log.IndexOf("Passed Bhim (150)") < log.IndexOf("Passed Amar (300)"));
			Assert.True(log.IndexOf("Passed Bhim (150)") >= 0);
		}
	}

	[Fact]
	public void PauseAndTheTutorialHoldTheSpawner()
	{
		using (Play play = Race())
		{
			ingameHud hud = Play.Find<ingameHud>();
			// Setting the pause holds the spawner: twelve seconds go by with no rain, although
			// rain normally comes at ten, and no car is placed.
			hud.pauseGameStatus = true;
			string log = play.Do("wait 12");
			Assert.DoesNotContain("Rain", log);
			Assert.All(Cars, c => Assert.Equal(-1000f, c.z));
			hud.pauseGameStatus = false;
			hud.tutorialStatus[4] = 1;
			log = play.Do("wait 12");
			Assert.DoesNotContain("Rain", log);
			hud.tutorialStatus[4] = 0;
			// Rain arrives within 10.5 seconds of the hold being lifted, so the 24 held seconds
			// did not count towards it.
			Assert.Contains("Rain", play.Do("wait 10.5"));
		}
	}

	[Fact]
	public void ThePublicCallsResetTheCarsAndKeepThePatternCounters()
	{
		using (Play play = Race())
		{
			obstacleCarsModScript spawner = Play.Find<obstacleCarsModScript>();
			play.Do("wait 8");
			Vector3 placed = Cars.First(c => c.z > 0);
			Assert.True(spawner.checkIfCarIsPresentAtPos(placed));
			// A point 500 further along has no car, so the check depends on the position and not
			// merely on whether any car is placed.
			Assert.False(spawner.checkIfCarIsPresentAtPos(placed + new Vector3(0, 0, 500)));
			spawner.ResetAllObstacleCars();
			Assert.All(Cars, c => Assert.Equal(-1000f, c.z));
			Assert.Equal(0, spawner.getGamePatternDifficultyState());
			// These setters change the counters without placing anything; the getters read the
			// same values back, and the spawner continues from them in the next seven seconds.
			spawner.setCarPatternNumber(5);
			spawner.setGoldCoinPattern(3);
			spawner.setGoldCoinPatternCount(0);
			spawner.setGamePatternDifficultyState(1);
			Assert.Equal(5, spawner.getCarPatternNumber());
			Assert.Equal(3, spawner.getGoldCoinPattern());
			Assert.Equal(0, spawner.getGoldCoinPatternCount());
			Assert.Equal(1, spawner.getGamePatternDifficultyState());
			Assert.Contains("Coins: layout 6", play.Do("wait 7"));
		}
	}
}

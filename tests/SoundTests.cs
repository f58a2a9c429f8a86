/*
 * Checks gameSoundFXScript. After two scene loads, only one object tagged gamesoundfx exists, and
 * each play method records its own clip on the shared AudioSource. The tests clear its played list
 * first, so only their own calls count.
 */
using UnityEngine;
using Xunit;

public class SoundTests
{
	[Fact]
	public void OneSoundPlayerIsKeptAcrossScenesAndPlaysEachSound()
	{
		using (Play play = new Play())
		{
			play.Offline();
			play.Do("load loadingScene", "wait 0.1", "load upgradesScene", "wait 0.1");
			Assert.Single(Engine.Objects, o => o.tag == "gamesoundfx");
			gameSoundFXScript sfx = Play.Find<gameSoundFXScript>();
			AudioSource source = sfx.audio;
			source.played.Clear();
			sfx.playClickSound();
			// The click sound sets pitch to 1 and volume to 0.5.
			Assert.Equal(1f, source.pitch);
			Assert.Equal(0.5f, source.volume);
			sfx.playNearMissSound();
			sfx.playRampSound();
			sfx.playCutscene1Sound();
			sfx.playCutscene2Sound();
			sfx.playCutscene3Sound();
			Assert.Equal(new[] { "clickaudio", "nearmissaudio", "rampaudio", "cutscene1audio", "cutscene2audio", "cutscene3audio" }, source.played);
		}
	}

	[Fact]
	public void AchievementPickupAndScoreSoundsDoNotStackWhilePlaying()
	{
		using (Play play = new Play())
		{
			play.Do("wait 0.1");
			gameSoundFXScript sfx = Play.Find<gameSoundFXScript>();
			sfx.audio.played.Clear();
			sfx.playAchvSound();
			sfx.playPickupSound();
			sfx.playScoreAddSound();
			Assert.Equal(new[] { "achvaudio" }, sfx.audio.played);
			// Within the first second the achievement clip blocks the other two; after 1.1 seconds
			// the pickup plays and then blocks the score sound.
			play.Do("wait 1.1");
			sfx.playPickupSound();
			sfx.playScoreAddSound();
			Assert.Equal(new[] { "achvaudio", "pickupaudio" }, sfx.audio.played);
		}
	}
}

// The engine's scene files, written out: each scene's objects with the tags, components and
// inspector fields the game's scripts expect. Art is blank placeholders named after their fields.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	// Fills every public texture, style, font and sound field as the inspector would.
	static T Fill<T>(T script) where T : Component
	{
		// Goes through typeof(T), the static type argument, so the public instance fields that
		// type declares or inherits are filled.
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Fields that already hold a value keep it, so field initializers and earlier
			// assignments are left alone.
			if (f.GetValue(script) != null)
				continue;
			// Texture and Texture2D fields both get a 64×64 texture named after the field. A field
			// greyPatch gets "greyPatch". Fields of other types, such as GameObject prefabs, are
			// left null for the caller to set.
			if (f.FieldType == typeof(Texture) || f.FieldType == typeof(Texture2D))
				f.SetValue(script, new Texture2D(64, 64) { name = f.Name });
			else if (f.FieldType == typeof(GUIStyle))
				f.SetValue(script, new GUIStyle());
			else if (f.FieldType == typeof(Font))
				f.SetValue(script, new Font { name = f.Name });
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(script, new AudioClip { name = f.Name, length = 1f });
		}
		// Returning the same script lets a call add, fill and keep the component in one line.
		return script;
	}

	static GameObject Make(string name, string tag)
	{
		GameObject go = new GameObject(name);
		// Tags matter because the scripts find each other by tag. copAI and ingameHud look for
		// "Player" in Start.
		go.tag = tag;
		return go;
	}

	public static void Build(string scene)
	{
		switch (scene)
		{
			case "loadingScene":
				GameObject cam = Make("Main Camera", "MainCamera");
				cam.AddComponent<Camera>();
				cam.AddComponent<AudioListener>();
				// Gives the camera moveforward, which the menu scripts call to place and move it.
				cam.AddComponent<moveforward>();
				GameObject music = Make("gamemusic", "gamemusic");
				music.AddComponent<AudioSource>();
				// The music and sound objects are made only in loadingScene. gameMusicScript keeps
				// the first instance across scenes and destroys any later copy in Awake.
				Fill(music.AddComponent<gameMusicScript>());
				GameObject sfx = Make("gamesoundfx", "gamesoundfx");
				sfx.AddComponent<AudioSource>();
				Fill(sfx.AddComponent<gameSoundFXScript>());
				Fill(Make("multiplierObj", "multiplierObj").AddComponent<multiplierScript>());
				loadingScript loading = Fill(Make("loadingScript", "Untagged").AddComponent<loadingScript>());
				// Fill does not touch these background fields, so they are set from named engine
				// assets.
				loading.levelBGPrefab1 = Engine.Asset("levelBG1");
				loading.levelBGPrefab2 = Engine.Asset("levelBG2");
				loading.levelBGPrefab3 = Engine.Asset("levelBG3");
				loading.levelBGPrefab4 = Engine.Asset("levelBG4");
				loading.levelBGPrefab5 = Engine.Asset("levelBG5");
				break;
			case "homeScene":
				Fill(Make("homeSceneScript", "Untagged").AddComponent<homeSceneScript>());
				break;
			case "upgradesScene":
				upgradesSceneObject upgrades = Fill(Make("upgradesSceneObject", "Untagged").AddComponent<upgradesSceneObject>());
				upgrades.playerCar1 = Make("playerCar1", "Untagged");
				upgrades.playerCar2 = Make("playerCar2", "Untagged");
				upgrades.playerCar3 = Make("playerCar3", "Untagged");
				upgrades.playerCar4 = Make("playerCar4", "Untagged");
				upgrades.playerCar5 = Make("playerCar5", "Untagged");
				break;
			case "ingameScene":
				// Tagged "Player" because copAI, ingameHud and obstacleCarObjects look the car up
				// by that tag.
				Make("playerCar", "Player").AddComponent<playerCarScript>();
				Make("coins", "coinsMod").AddComponent<coinsScript>();
				Make("ingameHud", "ingamehud").AddComponent<ingameHud>();
				Make("localScorePin", "localScoreMod").AddComponent<localScoreScript>();
				Make("envFx", "envfx").AddComponent<envFxScript>();
				Make("copCar", "copai").AddComponent<copAI>();
				Make("gameFX", "gameparticlefx").AddComponent<gameFXScript>();
				Make("trackLayout", "tracklayout").AddComponent<tracklayoutScript>();
				Make("powerups", "powerupsMod").AddComponent<powerupsScript>();
				GameObject boss = Make("bossCar", "bossObj");
				boss.AddComponent<AudioSource>();
				// The AudioSource lets playAukaad find a non-null audio on the boss.
				Fill(boss.AddComponent<bosscarScript>());
				obstacleCarsModScript spawner = Make("obstacleCars", "carpatternMod").AddComponent<obstacleCarsModScript>();
				spawner.bossCarObj = boss;
				spawner.opponentCar1 = Engine.Asset("opponentCar1");
				// The opponent asset is tagged and given obstacleCarObjects, so the spawner's cars
				// have the pool car component.
				spawner.opponentCar1.tag = "opponentCar";
				spawner.opponentCar1.AddComponent<obstacleCarObjects>();
				break;
			case "gameOverScene":
				gameOverSceneScript gameOver = Fill(Make("gameOverSceneScript", "Untagged").AddComponent<gameOverSceneScript>());
				// Reads Data/achievements.txt beside the program. File.ReadAllText throws if that
				// file is absent.
				gameOver.dataFile = new TextAsset { name = "achievements", text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "achievements.txt")) };
				break;
			default:
				// challengeScene, challengeLogScene, profileScene, leaderBoardScene: no script of
				// this project.
				Debug.Log("(" + scene + " holds no script of this project)");
				break;
		}
	}
}

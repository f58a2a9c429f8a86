// Plays the game in this process as the README's start does: a fresh engine at loadingScene,
// driven by the host's typed commands. Every static field of the game and the stand-ins is put
// back as it was before the first game ran, so each test starts from a new launch.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();
	static readonly string[] settings = { "GAME_SERVER", "PLAYERPREFS", "LOCATION", "PLATFORM", "SCREEN", "RECO_GAME_ID", "RECO_GAME_URL", "GPG_ID", "GPG_NAME", "FB_ID", "FB_NAME", "FB_FRIENDS", "AD_READY" };
	readonly StringWriter log = new StringWriter();
	readonly string prefs = Path.GetTempFileName();
	public GameServer server;
	public GameHost host;

	static Play()
	{
		foreach (Assembly a in new[] { typeof(loadingScript).Assembly, typeof(Engine).Assembly })
			foreach (Type t in a.GetTypes())
			{
				if (t.ContainsGenericParameters)
					continue;
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						initial[f] = f.GetValue(null);
			}
	}

	// "server" starts the game server stand-in on a free loopback port; other settings are NAME=value.
	public Play(params string[] with)
	{
		foreach (KeyValuePair<FieldInfo, object> kv in initial)
			kv.Key.SetValue(null, kv.Value);
		foreach (string s in settings)
			Environment.SetEnvironmentVariable(s, null);
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		foreach (string s in with)
		{
			if (s == "server")
				StartServer();
			else
				Environment.SetEnvironmentVariable(s.Substring(0, s.IndexOf('=')), s.Substring(s.IndexOf('=') + 1));
		}
		Engine.Out = log;
		host = new GameHost();
	}

	// The game server stand-in on a free loopback port, which the game is pointed at.
	public void StartServer()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		server = new GameServer(port);
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
	}

	// Runs the commands and gives what the game printed meanwhile.
	public string Do(params string[] commands)
	{
		int start = log.GetStringBuilder().Length;
		foreach (string c in commands)
			host.Run(c);
		return log.ToString().Substring(start);
	}

	public string Log { get { return log.ToString(); } }

	// Through the title to the offline screen, and home with the offline profile.
	public string Offline()
	{
		return Do("wait 9", "tap 540 1000", "click Offline", "wait 1");
	}

	// Through the title and the location prompt: registered on the server, then home.
	public string Online(string choice = "Random")
	{
		return Do("wait 9", "tap 540 1000", "click " + choice, "wait 1");
	}

	// A returning player (story and top-bar tutorial seen) on the home screen.
	public static Play AtHome(bool online, params string[] with)
	{
		Play play = new Play(with);
		PlayerPrefs.SetInt("STORYMODE", 1);
		PlayerPrefs.SetInt("tutorialStatus_topbar", -1);
		if (online)
		{
			play.StartServer();
			play.Online();
		}
		else
			play.Offline();
		play.Do("wait 1");
		return play;
	}

	public static T Find<T>() where T : Component
	{
		foreach (GameObject go in Engine.Objects)
		{
			T found = go.GetComponent<T>();
			if (found != null)
				return found;
		}
		return null;
	}

	public string Screen()
	{
		return string.Join("\n", GUI.lastFrame);
	}

	public void Dispose()
	{
		server?.Stop();
		foreach (string s in settings)
			Environment.SetEnvironmentVariable(s, null);
		File.Delete(prefs);
	}
}

// Stand-in for the game engine's player loop: the host boots it with a scene builder, then runs
// fixed 1/60 s frames. Each frame: input, plug-in callbacks, Start, Update, coroutines, OnGUI,
// then a requested scene load.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Action> later = new List<Action>();
		static List<Component> pendingAwake;
		static Action<string> sceneBuilder;
		internal static string pendingLevel;
		internal static string loadedLevel = string.Empty;

		public static TextWriter Out = Console.Out;
		public static bool quitRequested;

		public static void Print(string line)
		{
			Out.WriteLine(line);
		}

		// A setting comes from the environment; unset gives the fallback.
		public static string Setting(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void Boot(Action<string> builder, string firstScene)
		{
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			sceneBuilder = builder;
			objects = new List<GameObject>();
			coroutines = new List<Coroutine>();
			later = new List<Action>();
			Screen.Configure();
			Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Setting("PLATFORM", "Android"));
			Random.Seed(int.Parse(Setting("RANDOM_SEED", "1")));
			PlayerPrefs.Open(Setting("PLAYERPREFS", "game.prefs"));
			Input.location.Configure(Setting("LOCATION", string.Empty));
			quitRequested = false;
			LoadScene(firstScene);
			// The plug-ins' Java side starts with the app.
			Prime31.PlayGameServices.silentSignIn();
		}

		// Objects created while a scene is built get Awake once the whole scene stands, after the
		// host has filled their inspector fields.
		internal static void Awaken(Component c)
		{
			if (pendingAwake != null)
				pendingAwake.Add(c);
			else if (c is MonoBehaviour mb && !c.gameObject.asset)
				mb.Send("Awake");
		}

		// Builds objects that are prefabs: kept out of the scene, copied by Instantiate.
		public static GameObject Asset(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			go.keepOnLoad = true;
			objects.Remove(go);
			return go;
		}

		static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.keepOnLoad)
					Object.Destroy(go);
			coroutines.RemoveAll(c => !c.owner);
			loadedLevel = name;
			Print("[scene] " + name);
			pendingAwake = new List<Component>();
			try
			{
				sceneBuilder(name);
			}
			finally
			{
				List<Component> awake = pendingAwake;
				pendingAwake = null;
				foreach (Component c in awake)
					if (c && c is MonoBehaviour mb && !c.gameObject.asset)
						mb.Send("Awake");
			}
		}

		// Plug-in stand-ins answer through here, on the next frame, as their platforms do.
		public static void Later(Action action)
		{
			later.Add(action);
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf && !go.destroyed)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed)
							list.Add(mb);
			return list;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.time = Time.frameCount * Time.deltaTime;
			Input.NextFrame();
			List<Action> now = later;
			later = new List<Action>();
			foreach (Action a in now)
			{
				try { a(); }
				catch (Exception ex) { Debug.LogError(ex); }
			}
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && mb)
				{
					mb.started = true;
					mb.Send("Start");
				}
			foreach (MonoBehaviour mb in live)
				if (mb && mb.enabled)
					mb.Send("Update");
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.owner && co.Ready())
					co.Step();
			coroutines.RemoveAll(c => c.done || !c.owner);
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in Live())
				if (mb.started)
					mb.Send("OnGUI");
			PlayerPrefs.Flush();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		public static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in Live())
				mb.Send(message, args);
			PlayerPrefs.Flush();
		}
	}
}

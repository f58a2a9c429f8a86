// Stand-in for the game engine's platform services: application, screen, time, input and the
// device location, player preferences kept in a text file, resources, the log, HTTP (WWW) and the
// Android Java bridge (which only prints what the game asks of its Java plug-in).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int targetFrameRate;

		public static string loadedLevelName { get { return Engine.loadedLevel; } }

		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			Engine.Print("[open url] " + url);
		}

		public static void Quit()
		{
			Engine.Print("[quit]");
			Engine.Broadcast("OnApplicationQuit");
			Engine.quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static float dpi = 420f;
		public static int sleepTimeout;

		internal static void Configure()
		{
			string[] size = Engine.Setting("SCREEN", "1080x1920").Split('x');
			width = int.Parse(size[0]);
			height = int.Parse(size[1]);
			dpi = float.Parse(Engine.Setting("SCREEN_DPI", "420"));
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return Environment.OSVersion.Platform + " " + Environment.ProcessorCount + " cores"; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }

		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Time
	{
		public static readonly float deltaTime = 1f / 60f;
		public static float time;
		public static int frameCount;
	}

	public enum KeyCode { None, Escape }

	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public struct LocationInfo
	{
		public float latitude;
		public float longitude;
	}

	// Running with the latitude and longitude of the LOCATION setting; failed when none is set.
	public class LocationService
	{
		public LocationServiceStatus status = LocationServiceStatus.Stopped;
		public LocationInfo lastData;
		bool known;

		internal void Configure(string setting)
		{
			status = LocationServiceStatus.Stopped;
			string[] parts = setting.Split(',');
			known = parts.Length == 2;
			if (known)
				lastData = new LocationInfo { latitude = float.Parse(parts[0]), longitude = float.Parse(parts[1]) };
		}

		public void Start()
		{
			status = known ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
		}

		public void Stop()
		{
			status = LocationServiceStatus.Stopped;
		}
	}

	// The host queues what a player does; each queued step is one frame's input.
	public static class Input
	{
		public static LocationService location = new LocationService();
		public static int touchCount;
		public static Vector3 mousePosition;
		static Queue<Action> steps = new Queue<Action>();
		static bool mouseDown, mouseUp;
		static KeyCode keyDown, keyUp;

		internal static void NextFrame()
		{
			mouseDown = mouseUp = false;
			keyDown = keyUp = KeyCode.None;
			if (steps.Count > 0)
				steps.Dequeue()();
		}

		public static int Pending { get { return steps.Count; } }

		// x and y in GUI coordinates (top-left origin); the engine's mouse y counts from the bottom.
		public static void Swipe(float x1, float x2, float y)
		{
			steps.Enqueue(() => { mousePosition = new Vector3(x1, Screen.height - y, 0); mouseDown = true; });
			steps.Enqueue(() => { mousePosition = new Vector3(x2, Screen.height - y, 0); mouseUp = true; });
		}

		public static void Key(KeyCode key)
		{
			steps.Enqueue(() => keyDown = key);
			steps.Enqueue(() => keyUp = key);
		}

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return keyDown == key; }
		public static bool GetKeyUp(KeyCode key) { return keyUp == key; }
	}

	// Kept in a plain text file, one "type<TAB>key<TAB>value" a line, written at the end of a frame.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;
		static bool dirty;

		internal static void Open(string file)
		{
			path = file;
			values = new Dictionary<string, object>();
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3)
					continue;
				string v = Uri.UnescapeDataString(p[2]);
				values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v) : (object)v;
			}
		}

		internal static void Flush()
		{
			if (!dirty || path == null)
				return;
			dirty = false;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				sb.Append(type).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(Convert.ToString(kv.Value))).Append('\n');
			}
			File.WriteAllText(path, sb.ToString());
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			dirty = true;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }

		public static void DeleteKey(string key)
		{
			dirty |= values.Remove(key);
		}
	}

	// Loads the placeholders shipped in the game's Resources folder by name: .png gives a
	// Texture2D, .ttf a Font.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (File.Exists(Path.Combine(dir, path + ".png")))
			{
				Texture2D t = new Texture2D(1, 1) { name = path };
				WWW.ReadPngSize(File.ReadAllBytes(Path.Combine(dir, path + ".png")), t);
				return t;
			}
			if (File.Exists(Path.Combine(dir, path + ".ttf")))
				return new Font { name = path };
			return null;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print(Convert.ToString(message));
		}

		public static void LogError(object message)
		{
			Engine.Print("[error] " + message);
		}
	}

	// A real HTTP GET, done when it is made. The GAME_SERVER setting sends every request to the
	// game server stand-in, path and query kept; without it the URL is used as written.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url;
		public string error;
		public string text = string.Empty;
		public byte[] bytes = new byte[0];
		public bool isDone = true;

		public WWW(string url)
		{
			this.url = url;
			string server = Engine.Setting("GAME_SERVER", string.Empty);
			try
			{
				Uri uri = new Uri(url);
				if (server.Length > 0)
					uri = new Uri(server.TrimEnd('/') + uri.PathAndQuery);
				using (HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult())
				{
					bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					text = Encoding.UTF8.GetString(bytes);
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception ex)
			{
				error = ex.GetBaseException().Message;
			}
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			ReadPngSize(bytes, tex);
		}

		internal static void ReadPngSize(byte[] png, Texture2D tex)
		{
			if (png.Length < 24)
				return;
			tex.width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
			tex.height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
		}
	}

	// The bridge to the game's Java plug-in on the phone. Each call is printed with its
	// arguments; a call that answers gets the plain answer. The ad network has an ad unless the
	// AD_READY setting is 0; an incentivised ad plays through and, as the Java side does, hands
	// the watched share (1) back to the game by message on the next frame.
	public class AndroidJavaObject : IDisposable
	{
		protected string className;

		internal static bool adReady { get { return Engine.Setting("AD_READY", "1") != "0"; } }

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Engine.Print("[java] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "showVungleIncentivisedAdvert")
				Engine.Later(() => Engine.Broadcast("watchedVungleAd", "1"));
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			if (methodName == "onVungleAdvertAvailable")
				return (T)(object)adReady;
			return default(T);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(className + "." + methodName + "()");
			Call(methodName, args);
			return default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}

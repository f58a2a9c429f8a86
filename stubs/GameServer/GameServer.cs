// Stand-in for the game's server: a small HTTP server on 127.0.0.1 that keeps users in memory
// and answers the game's calls from what it was sent. The recommendation it serves comes from the
// RECO_GAME_ID and RECO_GAME_URL settings; LET_WATCH_AD (default 1) is what profiles say about ads.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

public class GameServer
{
	class User
	{
		public int id, platform, played, won, lost, topScore, level, xp;
		public string device, name, fbid = string.Empty, regid, gamecenterId, friends = string.Empty;
		public float lat, lon;
	}

	class Race
	{
		public int against, by, score, xp;
		public DateTime date;
	}

	readonly HttpListener listener = new HttpListener();
	readonly List<User> users = new List<User>();
	readonly List<Race> races = new List<Race>();
	public readonly int port;

	public GameServer(int port)
	{
		this.port = port;
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public static void Main(string[] args)
	{
		GameServer server = new GameServer(int.Parse(args.Length > 0 ? args[0] : "8901"));
		server.Start();
		Console.WriteLine("game server on http://127.0.0.1:" + server.port);
		System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
	}

	public void Start()
	{
		listener.Start();
		listener.BeginGetContext(OnRequest, null);
	}

	public void Stop()
	{
		listener.Close();
	}

	void OnRequest(IAsyncResult ar)
	{
		HttpListenerContext ctx;
		try
		{
			ctx = listener.EndGetContext(ar);
			listener.BeginGetContext(OnRequest, null);
		}
		catch (Exception)
		{
			return;
		}
		byte[] body;
		lock (users)
			body = Answer(ctx.Request.Url.AbsolutePath, HttpUtility.ParseQueryString(ctx.Request.Url.Query), ctx.Response);
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.Close();
	}

	static int Int(NameValueCollection q, string key)
	{
		int.TryParse(q[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out int v);
		return v;
	}

	User Find(NameValueCollection q)
	{
		int uid = Int(q, "uid");
		return users.FirstOrDefault(u => u.id == uid);
	}

	byte[] Answer(string path, NameValueCollection q, HttpListenerResponse response)
	{
		string text = "1";
		User user;
		switch (path)
		{
			case "/rooshsociallayer":
				user = users.FirstOrDefault(u => u.device == q["udm"]);
				if (user == null)
				{
					user = new User { id = 1000 + users.Count, device = q["udm"], level = 1 };
					users.Add(user);
				}
				user.name = q["unm"] ?? string.Empty;
				float.TryParse(q["ult"], NumberStyles.Float, CultureInfo.InvariantCulture, out user.lat);
				float.TryParse(q["ulo"], NumberStyles.Float, CultureInfo.InvariantCulture, out user.lon);
				user.regid = q["uri"];
				user.gamecenterId = q["ugc"];
				user.platform = Int(q, "upl");
				user.fbid = q["ufb"] ?? user.fbid;
				text = user.id.ToString();
				break;
			case "/getProfile":
				user = Find(q);
				DateTime now = DateTime.UtcNow;
				text = user == null ? "-1" : string.Join("~", user.fbid, user.name, user.played, user.won, user.lost, user.topScore, user.level, user.xp,
					now.Day, now.Month, now.Year, now.Hour, now.Minute, now.Second, Environment.GetEnvironmentVariable("LET_WATCH_AD") ?? "1");
				break;
			case "/getLog":
				int uid = Int(q, "uid");
				text = JsonSerializer.Serialize(races.Where(r => r.against == uid).Select(r => new Dictionary<string, object> {
					{ "id", r.by }, { "name", users.First(u => u.id == r.by).name }, { "score", r.score }, { "xp", r.xp }, { "date", r.date.ToString("yyyy-MM-dd HH:mm") } }));
				break;
			case "/updateProfile":
				user = Find(q);
				if (user != null)
				{
					user.level = Int(q, "ulv");
					user.xp = Int(q, "uxp");
				}
				break;
			case "/sessionStatus":
				user = Find(q);
				if (user != null)
				{
					int score = Int(q, "usc");
					user.played++;
					if (Int(q, "urs") == 0)
						user.won++;
					else
						user.lost++;
					user.topScore = Math.Max(user.topScore, score);
					user.level = Int(q, "ulv");
					if (users.Any(u => u.id == Int(q, "oid") && u != user))
						races.Add(new Race { against = Int(q, "oid"), by = user.id, score = score, xp = Int(q, "lot"), date = DateTime.UtcNow });
				}
				break;
			case "/updateFriends":
				user = Find(q);
				if (user != null)
					user.friends = q["uff"] ?? string.Empty;
				break;
			case "/getRecco":
				string game = Environment.GetEnvironmentVariable("RECO_GAME_ID");
				text = string.IsNullOrEmpty(game) ? "-1" : JsonSerializer.Serialize(new Dictionary<string, string> {
					{ "gameID", game }, { "gameURL", Environment.GetEnvironmentVariable("RECO_GAME_URL") ?? string.Empty },
					{ "gameDisplayIconURL", "http://127.0.0.1:" + port + "/reccoIcon.png" } });
				break;
			case "/reccoIcon.png":
				response.ContentType = "image/png";
				return BlankPng;
		}
		return Encoding.UTF8.GetBytes(text);
	}

	// A 1x1 transparent PNG.
	static readonly byte[] BlankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
}

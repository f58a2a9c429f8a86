// Stand-ins for the Prime31 plug-in family the game calls on the phone: JSON helpers, Facebook
// sign-in and sharing, Google Play billing, Google Play Games and AdMob. Plain: each raises the
// events and callbacks the game listens for, one frame later, from what it was given and its own
// state. Mutable state is kept in static fields.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace P31
{
	// The plug-in family's own namespace, which the game-over script imports.
	static class Namespace
	{
	}
}

namespace Prime31
{
	public enum HTTPVerb { GET, POST, PUT, DELETE }

	public class P31Error
	{
		public string message;

		public P31Error(string message)
		{
			this.message = message;
		}

		public override string ToString()
		{
			return message;
		}
	}

	public static class Json
	{
		public static bool useSimpleJson;
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };

		// Fills the fields of T from a JSON text or from an object tree of dictionaries and lists.
		public static T decodeObject<T>(object jsonString, string rootElement)
		{
			string text = jsonString as string ?? JsonSerializer.Serialize(jsonString);
			if (!string.IsNullOrEmpty(rootElement))
				text = JsonDocument.Parse(text).RootElement.GetProperty(rootElement).GetRawText();
			return JsonSerializer.Deserialize<T>(text, options);
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(JsonSerializer.Serialize(obj));
		}
	}

	public class FacebookMeResult
	{
		public string id;
		public string name;
	}

	// Signs in a local account: name and id from the FB_NAME and FB_ID settings, or this
	// machine's user. Friends come from the FB_FRIENDS setting, "uid=1" for a friend who plays
	// this game and "uid=0" for one who does not, comma-separated; unset, there are none.
	public class Facebook
	{
		static Facebook the = new Facebook();
		internal static bool loggedIn;
		public bool debugRequests;

		public static Facebook instance { get { return the; } }

		internal static string Stable(string s)
		{
			byte[] h = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(s));
			return (BitConverter.ToUInt64(h, 0) % 1000000000000UL).ToString();
		}

		internal static string userId { get { return Engine.Setting("FB_ID", Stable(Environment.UserName)); } }
		internal static string userName { get { return Engine.Setting("FB_NAME", Environment.UserName); } }

		public void checkSessionValidityOnServer(Action<bool> completionHandler)
		{
			bool valid = loggedIn;
			Engine.Later(() => completionHandler(valid));
		}

		public void getMe(Action<string, FacebookMeResult> completionHandler)
		{
			if (loggedIn)
				Engine.Later(() => completionHandler(null, new FacebookMeResult { id = userId, name = userName }));
			else
				Engine.Later(() => completionHandler("not logged in", null));
		}

		public void fetchProfileImageForUserId(string userId, Action<Texture2D> completionHandler)
		{
			Engine.Later(() => completionHandler(new Texture2D(50, 50) { name = "profile " + userId }));
		}

		public void graphRequest(string graphPath, HTTPVerb httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler)
		{
			Engine.Print("[facebook] graph " + httpMethod + " " + graphPath);
			if (!loggedIn)
			{
				Engine.Later(() => completionHandler("not logged in", null));
				return;
			}
			List<object> friends = new List<object>();
			foreach (string friend in Engine.Setting("FB_FRIENDS", string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] p = friend.Split('=');
				friends.Add(new Dictionary<string, object> { { "uid", p[0] }, { "is_app_user", p[1] == "1" } });
			}
			Dictionary<string, object> result = new Dictionary<string, object> { { "data", friends } };
			Engine.Later(() => completionHandler(null, result));
		}
	}

	public static class FacebookManager
	{
		public static event Action sessionOpenedEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<string> dialogCompletedWithUrlEvent;
		public static event Action<P31Error> dialogFailedEvent;
		public static event Action<object> graphRequestCompletedEvent;
		public static event Action<P31Error> graphRequestFailedEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;
		public static event Action reauthorizationSucceededEvent;
		public static event Action<P31Error> shareDialogFailedEvent;
		public static event Action<Dictionary<string, object>> shareDialogSucceededEvent;

		internal static void sessionOpened() { sessionOpenedEvent?.Invoke(); }
		internal static void shareSucceeded(Dictionary<string, object> d) { shareDialogSucceededEvent?.Invoke(d); }
		internal static void shareFailed(P31Error e) { shareDialogFailedEvent?.Invoke(e); }
	}

	public class IAPProduct
	{
		public string productId;
		public string title;
		public string price;
		public string description;
		public string currencyCode;
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;

		internal static void billingSupported() { billingSupportedEvent?.Invoke(); }
	}

	// Billing answers unpaid: product data comes back empty and every purchase fails, unless a
	// test's own call lets the next one succeed.
	public static class IAP
	{
		static bool nextPurchasePaid;

		public static void letNextPurchaseSucceedForTest()
		{
			nextPurchasePaid = true;
		}

		public static void init(string androidPublicKey)
		{
			Engine.Later(GoogleIABManager.billingSupported);
		}

		public static void requestProductData(string[] iosProductIdentifiers, string[] androidProductIdentifiers, Action<List<IAPProduct>> completionHandler)
		{
			Engine.Later(() => completionHandler(new List<IAPProduct>()));
		}

		public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			bool paid = nextPurchasePaid;
			nextPurchasePaid = false;
			Engine.Print("[billing] purchase " + productId + ": " + (paid ? "paid" : "unpaid"));
			Engine.Later(() => completionHandler(paid, paid ? null : "purchase not paid"));
		}
	}

	public enum GPGLeaderboardTimeScope { Unknown, Today, ThisWeek, AllTime }

	public class GPGPlayerInfo
	{
		public string playerId;
		public string name;
	}

	public class GPGScore
	{
		public string playerId;
		public string displayName;
		public long rank;
		public string formattedRank;
		public long value;
		public string formattedScore;
	}

	// Signs in a local player (GPG_ID and GPG_NAME settings, or this machine's user) when asked;
	// a leaderboard holds the signed-in player. At the app's start the silent sign-in of the
	// plug-in's Java side finds no player signed in and tells the game by message.
	public static class PlayGameServices
	{
		static bool signedIn;

		internal static void silentSignIn()
		{
			if (!signedIn)
				Engine.Later(() => Engine.Broadcast("afterGooglePlayAuthenticateFailure"));
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void authenticate()
		{
			signedIn = true;
			string id = getLocalPlayerInfo().playerId;
			Engine.Later(() => GPGManager.authenticationSucceeded(id));
		}

		public static GPGPlayerInfo getLocalPlayerInfo()
		{
			return new GPGPlayerInfo { playerId = Engine.Setting("GPG_ID", "g" + Facebook.Stable(Environment.UserName)), name = Engine.Setting("GPG_NAME", Environment.UserName) };
		}

		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
		{
			List<GPGScore> scores = new List<GPGScore>();
			if (signedIn)
			{
				GPGPlayerInfo me = getLocalPlayerInfo();
				scores.Add(new GPGScore { playerId = me.playerId, displayName = me.name, rank = 1, formattedRank = "1", value = 0, formattedScore = "0" });
			}
			Engine.Later(() => GPGManager.scoresLoaded(scores));
		}
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action licenseCheckFailedEvent;
		public static event Action<string> profileImageLoadedAtPathEvent;
		public static event Action<string> finishedSharingEvent;
		public static event Action userSignedOutEvent;
		public static event Action<string> reloadDataForKeyFailedEvent;
		public static event Action<string> reloadDataForKeySucceededEvent;
		public static event Action<string> loadCloudDataForKeyFailedEvent;
		public static event Action<int, string> loadCloudDataForKeySucceededEvent;
		public static event Action<string> updateCloudDataForKeyFailedEvent;
		public static event Action<int, string> updateCloudDataForKeySucceededEvent;
		public static event Action<string> clearCloudDataForKeyFailedEvent;
		public static event Action<string> clearCloudDataForKeySucceededEvent;
		public static event Action<string> deleteCloudDataForKeyFailedEvent;
		public static event Action<string> deleteCloudDataForKeySucceededEvent;
		public static event Action<string, string> unlockAchievementFailedEvent;
		public static event Action<string, bool> unlockAchievementSucceededEvent;
		public static event Action<string, string> incrementAchievementFailedEvent;
		public static event Action<string, bool> incrementAchievementSucceededEvent;
		public static event Action<string, string> revealAchievementFailedEvent;
		public static event Action<string> revealAchievementSucceededEvent;
		public static event Action<string, string> submitScoreFailedEvent;
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<string, string> loadScoresFailedEvent;
		public static event Action<List<GPGScore>> loadScoresSucceededEvent;

		internal static void authenticationSucceeded(string id) { authenticationSucceededEvent?.Invoke(id); }
		internal static void scoresLoaded(List<GPGScore> scores) { loadScoresSucceededEvent?.Invoke(scores); }
	}

	// An interstitial is ready unless the AD_READY setting is 0.
	public static class AdMobAndroid
	{
		public static void requestInterstital(string adUnitId)
		{
			Engine.Print("[admob] request interstitial " + adUnitId);
		}

		public static void displayInterstital()
		{
			Engine.Print("[admob] display interstitial");
		}

		public static bool isInterstitalReady()
		{
			return AndroidJavaObject.adReady;
		}
	}
}

// The combined Facebook calls the home and game-over screens make.
public static class FacebookCombo
{
	public static void init()
	{
	}

	public static void loginWithReadPermissions(string[] permissions)
	{
		Engine.Print("[facebook] login " + string.Join(",", permissions));
		Prime31.Facebook.loggedIn = true;
		Engine.Later(Prime31.FacebookManager.sessionOpened);
	}

	public static void logout()
	{
		Engine.Print("[facebook] logout");
		Prime31.Facebook.loggedIn = false;
	}

	public static string getAccessToken()
	{
		return Prime31.Facebook.loggedIn ? "local-token-" + Prime31.Facebook.userId : string.Empty;
	}

	public static void showFacebookShareDialog(Dictionary<string, object> parameters)
	{
		Engine.Print("[facebook] share " + parameters["link"]);
		if (Prime31.Facebook.loggedIn)
			Engine.Later(() => Prime31.FacebookManager.shareSucceeded(new Dictionary<string, object> { { "postId", Prime31.Facebook.userId + "_" + Time.frameCount } }));
		else
			Engine.Later(() => Prime31.FacebookManager.shareFailed(new Prime31.P31Error("not logged in")));
	}
}

// Stand-in for the GCM push plug-in: registering answers with a registration id made on this
// machine from the sender ids; a toast is printed. A pushed message (the host's push command)
// reaches the game through deliverMessage, as the phone would hand it over.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GCM
{
	static Action<Dictionary<string, object>> messageCallback;
	static Action<string> registeredCallback;

	public static void Initialize()
	{
	}

	public static void SetMessageCallback(Action<Dictionary<string, object>> callback)
	{
		messageCallback = callback;
	}

	public static void SetRegisteredCallback(Action<string> callback)
	{
		registeredCallback = callback;
	}

	public static void Register(params string[] senderIds)
	{
		string id = "gcm-" + Prime31.Facebook.Stable(SystemInfo.deviceUniqueIdentifier + string.Join(",", senderIds));
		Action<string> callback = registeredCallback;
		if (callback != null)
			Engine.Later(() => callback(id));
	}

	public static void ShowToast(string message)
	{
		Engine.Print("[toast] " + message);
	}

	public static void deliverMessage(Dictionary<string, object> message)
	{
		Action<Dictionary<string, object>> callback = messageCallback;
		if (callback != null)
			Engine.Later(() => callback(message));
	}
}

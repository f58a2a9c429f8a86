// Stand-in for the phone's web view plug-in: keeps the URL, visibility and margins, and queues
// the messages a page posts ("/link", "/challenge" with their arguments), which the host's "web"
// command posts for a player.
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebViewObjectMessage
{
	public string path;
	public Dictionary<string, object> args = new Dictionary<string, object>();
}

public class WebViewObject
{
	static WebViewObject the;
	public bool visibility;
	public string url = string.Empty;
	public int[] margins = new int[4];
	Queue<WebViewObjectMessage> messages = new Queue<WebViewObjectMessage>();
	Action<bool> callback;

	public static WebViewObject Instance { get { return the ?? (the = new WebViewObject()); } }

	public void Init(Action<bool> cb)
	{
		callback = cb;
	}

	public void LoadURL(string newUrl)
	{
		url = newUrl;
		Engine.Print("[webview] load " + newUrl);
		Action<bool> cb = callback;
		if (cb != null)
			Engine.Later(() => cb(true));
	}

	public void EvaluateJS(string js)
	{
	}

	public void SetVisibleWithMargins(int left, int top, int right, int bottom)
	{
		visibility = true;
		margins = new[] { left, top, right, bottom };
		Engine.Print("[webview] visible, margins " + left + "," + top + "," + right + "," + bottom);
	}

	public void SetInvisible()
	{
		visibility = false;
		Engine.Print("[webview] hidden");
	}

	public void Destroy()
	{
		the = null;
	}

	public WebViewObjectMessage PollMessage()
	{
		return messages.Count > 0 ? messages.Dequeue() : null;
	}

	public void Post(string path, Dictionary<string, object> args)
	{
		messages.Enqueue(new WebViewObjectMessage { path = path, args = args });
	}
}

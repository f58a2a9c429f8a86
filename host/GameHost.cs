// The start: boots the engine stand-in at loadingScene and plays a player's typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GameHost
{
	public GameHost()
	{
		Engine.Boot(Scenes.Build, "loadingScene");
	}

	public void Frames(int count)
	{
		// The loop stops as soon as a quit is requested, so a quit during a long wait ends it
		// before all frames are run.
		for (int i = 0; i < count && !Engine.quitRequested; i++)
			Engine.Frame();
	}

	// Runs the frames the queued input needs, and one more to show its effect.
	void RunInput()
	{
		Frames(Input.Pending + 1);
	}

	static float F(string s)
	{
		// The invariant culture makes "0.5" parse the same under any system locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// The key=value words from index first on.
	static Dictionary<string, object> Args(string[] w, int first)
	{
		Dictionary<string, object> args = new Dictionary<string, object>();
		for (int i = first; i < w.Length; i++)
		{
			int eq = w[i].IndexOf('=');
			// A repeated key keeps its last value: "push a=1 a=2" gives a = "2". Values stay
			// strings.
			args[w[i].Substring(0, eq)] = w[i].Substring(eq + 1);
		}
		return args;
	}

	public void Run(string line)
	{
		// Empty entries are dropped, so doubled spaces make no empty words. A blank line does
		// nothing.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		// The text after the command word, with inner spaces kept, so a label like "Play Now" can
		// be clicked.
		string rest = line.Trim().Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "wait":
				// Seconds become frames at 60 per second: "wait 1.5" runs 90 frames.
				Frames((int)Math.Round(F(w[1]) * 60));
				break;
			case "screen":
				foreach (GuiControl c in GUI.lastFrame)
					Engine.Print("  " + c);
				break;
			case "click":
				// An exact label wins over a case-insensitive part match. Among several matches,
				// the last one listed in the last frame is taken.
				GuiControl button = GUI.lastFrame.FindLast(c => c.kind == "Button" && c.text == rest)
					?? GUI.lastFrame.FindLast(c => c.kind == "Button" && c.text.Contains(rest, StringComparison.OrdinalIgnoreCase));
				if (button == null)
				{
					Engine.Print("no button \"" + rest + "\" on the screen");
					break;
				}
				// The centre of the button: x 100, width 200 gives x 200.
				float x = button.rect.x + button.rect.width / 2, y = button.rect.y + button.rect.height / 2;
				// Equal start and end x make the swipe a tap at that point.
				Input.Swipe(x, x, y);
				RunInput();
				break;
			case "tap":
				Input.Swipe(F(w[1]), F(w[1]), F(w[2]));
				RunInput();
				break;
			case "swipe":
				Input.Swipe(F(w[1]), F(w[2]), F(w[3]));
				RunInput();
				break;
			case "key":
				// Enum.Parse is case-sensitive here, so "escape" fails where "Escape" works.
				Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				RunInput();
				break;
			case "objects":
				foreach (GameObject go in Engine.Objects)
					Engine.Print("  " + go.name + " [" + go.tag + "] " + go.transform.position + (go.activeSelf ? string.Empty : " (inactive)"));
				break;
			case "web":
				WebViewObject.Instance.Post(w[1], Args(w, 2));
				// One frame lets the callback that the plug-in queued with Engine.Later run.
				Frames(1);
				break;
			case "push":
				GCM.deliverMessage(Args(w, 1));
				Frames(1);
				break;
			case "load":
				// As the game's own scripts open a scene, so its loader knows the scene is done.
				loadingScript.setBG(false, w[1], 200, true);
				Frames(1);
				break;
			case "pause":
				// No frames run here, so the effect shows only once a later command advances
				// frames.
				Engine.Broadcast("OnApplicationPause", true);
				break;
			case "resume":
				Engine.Broadcast("OnApplicationPause", false);
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Engine.Print("commands: wait SECONDS | screen | click TEXT | tap X Y | swipe X1 X2 Y | key Escape | objects | web PATH key=value... | push key=value... | load SCENE | pause | resume | quit");
				break;
		}
	}
}

// Stand-in for the Unity player executable: builds the first scene (PlayerScene), runs frames at 30 a second and applies
// typed lines from standard input at the start of the next frame (see README: click, drag, hover, key, type, gui, mouse, frames, dump, quit). --fast (or PLAYER_FAST=1): no sleeping; frames run only
// while lines or "frames <n>" ask for them, and the end of input quits. All arguments also reach the game.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;

public static class Program
{
	static readonly BlockingCollection<string> s_lines = new BlockingCollection<string>();
	static int s_hold;

	public static int Main(string[] args)
	{
		Console.OutputEncoding = Encoding.UTF8;
		bool fast = Array.IndexOf(args, "--fast") >= 0 || Environment.GetEnvironmentVariable("PLAYER_FAST") == "1";
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				s_lines.Add(line);
			s_lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		PlayerScene.Build();
		Stopwatch clock = Stopwatch.StartNew();
		long frames = 0;
		while (!PlayerLoop.quitRequested)
		{
			if (!TakeLines(fast))
				Application.Quit();
			PlayerLoop.RunFrame();
			if (s_hold > 0)
				s_hold--;
			frames++;
			if (!fast)
			{
				long ahead = (long)(frames * 1000 / 30.0) - clock.ElapsedMilliseconds;
				if (ahead > 0)
					Thread.Sleep((int)ahead);
			}
		}
		// As the player closes: every object leaves the scene (OnDisable, OnDestroy); threads the game left do not hold it.
		foreach (GameObject go in PlayerLoop.RootObjects)
			UnityEngine.Object.DestroyImmediate(go);
		Console.Out.Flush();
		Environment.Exit(0);
		return 0;
	}

	// Applies the lines due before this frame: up to a "frames <n>", which holds the next lines back for n frames.
	// In fast mode with nothing due it waits for a line. False once input has ended in fast mode.
	static bool TakeLines(bool fast)
	{
		while (s_hold == 0)
		{
			string line;
			if (fast)
			{
				if (!s_lines.TryTake(out line, Timeout.Infinite))
					return false;
			}
			else if (!s_lines.TryTake(out line))
				return true;
			Apply(line.Trim());
			if (fast && s_lines.Count == 0 && s_hold == 0)
				return true;
		}
		return true;
	}

	static void Apply(string line)
	{
		int space = line.IndexOf(' ');
		string cmd = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		switch (cmd)
		{
			case "":
				break;
			case "click":
			case "hover":
				GameObject go = GameObject.Find(arg);
				if (go == null)
					Console.WriteLine("player: no active object " + arg);
				else if (!(cmd == "click" ? UICamera.Click(go) : UICamera.Hover(go)))
					Console.WriteLine("player: " + arg + " takes no pointer events");
				break;
			case "drag":
				int at = arg.LastIndexOf(' '), at2 = at > 0 ? arg.LastIndexOf(' ', at - 1) : -1;
				float dx, dy;
				GameObject dragged = at2 > 0 ? GameObject.Find(arg.Substring(0, at2)) : null;
				if (dragged == null || !float.TryParse(arg.Substring(at2 + 1, at - at2 - 1), NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
					|| !float.TryParse(arg.Substring(at + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
					Console.WriteLine("player: drag <name or path> <dx> <dy>");
				else if (!UICamera.Drag(dragged, new Vector2(dx, dy)))
					Console.WriteLine("player: " + arg + " takes no pointer events");
				break;
			case "key":
				KeyCode key;
				if (Enum.TryParse(arg, true, out key))
					Input.SimulateKeyDown(key);
				else
					Console.WriteLine("player: no key " + arg);
				break;
			case "type":
				if (UIInput.selection != null)
					UIInput.selection.Type(arg);
				else
					GUI.TypeIntoLastField(arg);
				break;
			case "gui":
				GUI.PressNextFrame(arg);
				break;
			case "mouse":
				string[] p = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				float x, y;
				if (p.Length < 2 || !float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
					|| !float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
					Console.WriteLine("player: mouse <x> <y> [down|up]");
				else
					Input.SimulateMouse(x, y, p.Length > 2 ? p[2] == "down" : (bool?)null);
				break;
			case "frames":
				int n;
				if (int.TryParse(arg, out n) && n > 0)
					s_hold = n;
				break;
			case "dump":
				Dump();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("player: unknown command " + line);
				break;
		}
	}

	// Each active object's path, with its label's text, its sprite's name, a widget's zero alpha, an image button's normal sprite
	// and a collider that is off, then what the immediate-mode GUI drew last frame.
	static void Dump()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("dump frame " + Time.frameCount + " time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
		// Read through GetComponentsInChildren, which, unlike GetComponent, makes nothing on a placeholder.
		Dictionary<GameObject, UILabel> labels = new Dictionary<GameObject, UILabel>();
		Dictionary<GameObject, UISprite> sprites = new Dictionary<GameObject, UISprite>();
		Dictionary<GameObject, UIWidget> widgets = new Dictionary<GameObject, UIWidget>();
		Dictionary<GameObject, UIImageButton> buttons = new Dictionary<GameObject, UIImageButton>();
		Dictionary<GameObject, Collider> colliders = new Dictionary<GameObject, Collider>();
		foreach (GameObject root in PlayerLoop.RootObjects)
		{
			foreach (UILabel l in root.GetComponentsInChildren<UILabel>())
				labels[l.gameObject] = l;
			foreach (UISprite s in root.GetComponentsInChildren<UISprite>())
				sprites[s.gameObject] = s;
			foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>())
				widgets[w.gameObject] = w;
			foreach (UIImageButton b in root.GetComponentsInChildren<UIImageButton>())
				buttons[b.gameObject] = b;
			foreach (Collider c in root.GetComponentsInChildren<Collider>())
				colliders[c.gameObject] = c;
		}
		foreach (GameObject go in PlayerLoop.AllObjects)
		{
			if (!go.activeInHierarchy)
				continue;
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent)
				path = t.gameObject.name + "/" + path;
			sb.Append('/').Append(path);
			UILabel label;
			if (labels.TryGetValue(go, out label))
				sb.Append(" label=\"").Append(label.text.Replace("\n", "\\n")).Append('"');
			UISprite sprite;
			if (sprites.TryGetValue(go, out sprite))
				sb.Append(" sprite=").Append(sprite.spriteName);
			UIWidget widget;
			if (widgets.TryGetValue(go, out widget) && widget.alpha <= 0f)
				sb.Append(" alpha=0");
			UIImageButton button;
			if (buttons.TryGetValue(go, out button))
				sb.Append(" button=").Append(button.normalSprite);
			Collider collider;
			if (colliders.TryGetValue(go, out collider) && !collider.enabled)
				sb.Append(" collider=off");
			sb.AppendLine();
		}
		foreach (string text in GUI.drawnThisFrame)
			sb.Append("gui \"").Append(text.Replace("\n", "\\n")).AppendLine("\"");
		if (GL.linesThisFrame > 0)
			sb.Append("gl lines ").Append(GL.linesThisFrame).AppendLine();
		sb.AppendLine("end dump");
		Console.Write(sb.ToString());
	}
}

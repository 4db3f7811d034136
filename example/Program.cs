using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the game on the engine stand-in: loads scene 0, then reads the player's commands from
/// standard input, one a line. press, touch and type deliver their input in one frame.
/// </summary>
public static class Program
{
	const string Usage = "commands: frames N | press CAPTION | fire on|off | click X Y | click up | touch X Y | type [TEXT] | screen | objects | quit";

	/// <summary>The first argument is the highscore server's base URL; without one a stand-in is started.</summary>
	public static void Main(string[] args)
	{
		string weburl = args.Length > 0 ? args[0] : new HighscoreServer().url;
		Console.WriteLine("highscore server: " + weburl);
		PlayerPrefs.path = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
		Start(weburl);
		Console.WriteLine(Usage);
		string line;
		while((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Command(line.Trim());
		}
	}

	/// <summary>Registers the scenes and runs from scene 0 into the menu.</summary>
	public static void Start(string weburl)
	{
		Scenes.Register(weburl);
		Application.LoadLevel(0);
		Engine.Run(3);
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		string[] xy = rest.Split(' ');
		float x = 0, y = 0;
		bool point = xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
		int frames;
		
		if(words[0] == "frames" && int.TryParse(rest, out frames)) Engine.Run(frames);
		else if(words[0] == "press" && rest != "")
		{
			Engine.press = rest;
			Engine.Run(1);
			if(Engine.press != null) Console.WriteLine("no button \"" + rest + "\" on screen");
			Engine.press = null;
		}
		else if(words[0] == "fire" && (rest == "on" || rest == "off")) Input.axes["Fire1"] = rest == "on" ? 1 : 0;
		else if(words[0] == "click" && rest == "up") Input.mouseButton = false;
		else if(words[0] == "click" && point)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseButton = true;
		}
		else if(words[0] == "touch" && point)
		{
			Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
			Engine.Run(1);
			Input.touches.Clear();
		}
		else if(words[0] == "type" && TouchScreenKeyboard.last != null)
		{
			TouchScreenKeyboard.last.text = rest;
			TouchScreenKeyboard.last.done = true;
			Engine.Run(1);
		}
		else if(line == "screen") Console.WriteLine(string.Join(Environment.NewLine, Engine.screen));
		else if(line == "objects")
		{
			foreach(GameObject g in Engine.objects) Console.WriteLine(g.name + " [" + g.tag + "] " + g.transform.position);
		}
		else Console.WriteLine(Usage);
	}
}

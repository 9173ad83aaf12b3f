// The stand-in for the engine's player and the game's scene files: it builds the five levels in
// code with the objects that the scripts look up (art is a blank placeholder), loads Home, and
// plays from typed commands, one a line, a frame being 0.02 s.
using System;
using System.Globalization;
using UnityEngine;

public static class Player {
	const float frame = 0.02f;
	static bool held;

	public static void Main() {
		Start();
		for (string line; (line = Console.ReadLine()) != null; ) Run(line);
	}

	/// <summary>
	/// Registers the levels and loads Home.
	/// </summary>
	public static void Start() {
		Engine.levels["Home"] = () => {
			var scripts = Scripts();
			scripts.AddComponent<Home>();
			scripts.AddComponent<Banner>();
			Make("button_start", 0, 100, 300, 100, "START");
			Make("button_highscore", 0, -50, 300, 100, "HIGH SCORE");
			Make("button_help", 0, -200, 300, 100, "HELP");
			Make("button_moregames", -200, -400, 300, 100);
			Make("button_moregames_ad", 200, -400, 300, 100);
			Make("button_worldranking", 0, -550, 300, 100);
		};
		Engine.levels["Game"] = () => {
			// The piece is a prefab: kept out of the level, as an engine asset is.
			var piece = new GameObject("Garbage") { tag = "Garbage" };
			var box = piece.AddComponent<Collider>();
			box.width = box.height = 100;
			piece.AddComponent<Garbage>().audioEffect = new AudioClip { name = "trash" };
			var number = new GameObject("Number");
			number.AddComponent<exSpriteFont>();
			piece.transform.children.Add(number.transform);
			Scripts().AddComponent<GameController>().numberGameObject = piece;
			Make("Score", 0, 560, 0, 0, "");
			Make("button_pause", -300, 560, 300, 100);
			Make("button_sound_on", 300, 560, 80, 80);
			Make("button_sound_off", 400, 560, 80, 80);
			var background = Make("Background", 10000, 0);
			Make("button_resume", 10000, 100, 300, 100, null, background);
			Make("button_home", 10000, -100, 300, 100, null, background);
			var countdown = Make("BackgroundCountdown", 10000, 0);
			for (var i = 1; i <= 3; i++) Make("Countdown" + i, 10000, 0, 0, 0, "" + i, countdown);
			Make("Trash", 0, -450, 200, 100);
			Make("Help1", 5000, 0);
			Make("Help2", 5000, 0);
		};
		Engine.levels["GameOver"] = () => {
			Scripts().AddComponent<GameOver>();
			Make("Score", 0, 200, 0, 0, "");
			Make("button_retry", 0, -100, 300, 100, "RETRY");
			Make("button_home", 0, -250, 300, 100, "HOME");
		};
		Engine.levels["HighScore"] = () => {
			Scripts().AddComponent<HighScore>();
			for (var i = 1; i <= 5; i++) Make("ScoreNum" + i, 0, 400 - 100 * i, 0, 0, "");
			Make("button_home", 0, -300, 300, 100, "HOME");
		};
		Engine.levels["Help"] = () => {
			Scripts();
			Make("button_home", 0, -300, 300, 100, "HOME");
		};
		held = false;
		Engine.Load("Home");
	}

	/// <summary>
	/// The object that holds the level's scripts; every level has a Button.
	/// </summary>
	static GameObject Scripts() {
		var scripts = Make("Scripts", 0, 0);
		scripts.AddComponent<Button>();
		return scripts;
	}

	/// <summary>
	/// An object of the level: a box collider where it has a size, a text where it has one, and a
	/// child's place in front of its parent (z -1).
	/// </summary>
	static GameObject Make(string name, float x, float y, float width = 0, float height = 0, string text = null, GameObject parent = null) {
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, parent ? -1 : 0);
		if (width > 0) {
			var box = go.AddComponent<Collider>();
			box.width = width;
			box.height = height;
		}
		if (text != null) go.AddComponent<exSpriteFont>().text = text;
		if (parent) parent.transform.children.Add(go.transform);
		Engine.objects.Add(go);
		return go;
	}

	/// <summary>
	/// Runs one command: click X Y, down X Y, move X Y, up, wait S or show.
	/// </summary>
	public static void Run(string line) {
		var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		var point = words.Length == 3 && Number(words[1], out x) && Number(words[2], out y);
		var command = words.Length > 0 ? words[0] : "";
		if (point) Input.mousePosition = new Vector3(x, y, 0);
		if (command == "click" && point) {
			held = true;
			Frame(true, false);
			held = false;
			Frame(false, true);
		} else if (command == "down" && point) {
			held = true;
			Frame(true, false);
		} else if (command == "move" && point) {
			Frame(false, false);
		} else if (command == "up" && words.Length == 1) {
			held = false;
			Frame(false, true);
		} else if (command == "wait" && words.Length == 2 && Number(words[1], out x)) {
			for (var i = Math.Round(x / frame); i > 0; i--) Frame(false, false);
		} else if (command == "show" && words.Length == 1) {
			Show();
		} else if (words.Length > 0) {
			Console.WriteLine("unknown command: " + line);
		}
	}

	static bool Number(string word, out float value) {
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static void Frame(bool down, bool up) {
		Input.down = down;
		Input.held = held;
		Input.up = up;
		Engine.Frame(frame);
	}

	/// <summary>
	/// Prints the level's name, then each active object on screen: its name, x and y, its text and
	/// its x scale where that is not 1.
	/// </summary>
	static void Show() {
		Console.WriteLine("level " + Engine.level);
		foreach (var go in Engine.Active()) {
			var p = go.transform.position;
			if (p.x < -400 || p.x >= 400 || p.y < -640 || p.y > 640) continue;
			var font = (exSpriteFont)go.GetComponent(typeof(exSpriteFont));
			var scale = go.transform.localScale.x;
			Console.WriteLine(go.name + " " + Plain(p.x) + " " + Plain(p.y) + (font ? " \"" + font.text + "\"" : "") + (scale != 1 ? " scale " + Plain(scale) : ""));
		}
	}

	static string Plain(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }
}

// The host example: starts the game on the Unity stand-in, builds each scene's objects and wires the
// scripts' fields the way the editor would, and turns typed lines into a player's taps, keys and
// collisions. After each line it runs a frame and prints the scene's state.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	const float Step = 0.02f;

	public static void Main()
	{
		Run(Console.In);
	}

	public static void Run(TextReader input)
	{
		// The build order the scripts rely on: GameManager stores build index + 1 as progress.
		Engine.Start(("mainmenu", MainMenu), ("Level Selection", LevelSelection),
			("Level1", Level), ("Level2", Level), ("Level3", Level), ("Level4", Level),
			("Level5", Level), ("Level6", Level), ("Level7", Level), ("Level8", Level),
			("LoadingScene", LoadingScene));
		Frames(1);
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			var frames = Act(line.Trim());
			if (frames > 0)
				Frames(frames);
		}
		if (Engine.quit)
			Console.WriteLine("the game has quit");
	}

	// What the line does before its frames run; 0 frames where nothing happened.
	static int Act(string line)
	{
		var words = line.Split(' ', 2);
		if (line == "escape") {
			Engine.PressKey(KeyCode.Escape);
			return 1;
		}
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) && seconds > 0)
			return Math.Max(1, (int)Math.Round(seconds / Step));
		if ((words[0] == "enter" || words[0] == "hit") && words.Length == 2)
			return Drive(words[0], words[1]) ? 1 : 0;
		var script = Engine.objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(s =>
			s.GetType().GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null) != null);
		if (script == null) {
			Console.WriteLine("nothing to do for '" + line + "' here");
			return 0;
		}
		script.gameObject.SendMessage(line);
		return 1;
	}

	// Drives the car into the active object of that name, as the physics would report it: the car
	// moves there, then touches the object's collider. A car whose body is kinematic, or a level
	// frozen at time scale 0, does not move.
	static bool Drive(string verb, string name)
	{
		var car = Engine.objects.Select(o => o.GetComponent<checkPointManager>()).FirstOrDefault(c => c != null);
		var target = GameObject.Find(name)?.GetComponent<Collider>();
		if (car == null || target == null) {
			Console.WriteLine("nothing named " + name + " to " + verb + " here");
			return false;
		}
		if (Time.timeScale == 0 || car.GetComponent<Rigidbody>().isKinematic) {
			Console.WriteLine("the car cannot move now");
			return false;
		}
		car.transform.position = target.transform.position;
		if (verb == "enter")
			car.gameObject.SendMessage("OnTriggerEnter", target);
		else
			car.gameObject.SendMessage("OnCollisionEnter", new Collision(target));
		return true;
	}

	// Runs the frames (one more where the last loaded a scene, so that its Start has run), then prints.
	static void Frames(int count)
	{
		var loaded = false;
		for (int i = 0; i < count && !Engine.quit; i++)
			loaded = Engine.Frame(Step);
		if (loaded)
			Engine.Frame(Step);
		if (!Engine.quit)
			Status();
	}

	static void Status()
	{
		Console.WriteLine("scene " + Application.loadedLevel + " " + Engine.loadedScene + " | timeScale " + Number(Time.timeScale)
			+ " | volume " + Number(AudioListener.volume) + " | musicStatus \"" + PlayerPrefs.GetString("musicStatus")
			+ "\" | soundStatus \"" + PlayerPrefs.GetString("soundStatus") + "\" | Level Cleared " + PlayerPrefs.GetInt("Level Cleared"));
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
			var shown = "  " + o.name;
			var text = o.GetComponent<Text>();
			if (text != null)
				shown += " \"" + text.text + "\"";
			var image = o.GetComponent<Image>();
			if (image != null)
				shown += " sprite " + (image.sprite == null ? "none" : image.sprite.name) + (image.fillAmount < 1 ? " fill " + Number(image.fillAmount) : "");
			var audio = o.GetComponent<AudioSource>();
			if (audio != null && !audio.enabled)
				shown += " off";
			if (o.transform.position.ToString() != Vector3.zero.ToString())
				shown += " at " + o.transform.position;
			if (o.transform.forward.ToString() != Vector3.forward.ToString())
				shown += " facing " + o.transform.forward;
			Console.WriteLine(shown);
		}
	}

	static string Number(float value)
	{
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	static GameObject Hidden(string name)
	{
		var o = new GameObject(name);
		o.SetActive(false);
		return o;
	}

	static GameObject WithImage(string name, Sprite sprite)
	{
		var o = new GameObject(name);
		o.AddComponent<Image>().sprite = sprite;
		return o;
	}

	static Text WithText(string name)
	{
		return new GameObject(name).AddComponent<Text>();
	}

	static GameObject Music()
	{
		var o = new GameObject("musicControl");
		o.AddComponent<AudioSource>();
		return o;
	}

	static void MainMenu()
	{
		var ui = new GameObject("UIController").AddComponent<UIController>();
		ui.Mainmenu = new GameObject("Mainmenu");
		ui.Quit = Hidden("Quit");
		ui.musicOn = new Sprite("musicOn");
		ui.musicOff = new Sprite("musicOff");
		ui.soundOn = new Sprite("soundOn");
		ui.soundOff = new Sprite("soundOff");
		ui.musicControl = Music();
		ui.musicbtn = WithImage("musicbtn", ui.musicOn);
		ui.soundControl = new GameObject("soundControl");
		ui.soundbtn = WithImage("soundbtn", ui.soundOn);
		ui.Exitbtn = new GameObject("Exitbtn");
	}

	static void LevelSelection()
	{
		var levels = new GameObject("LevelManager").AddComponent<LevelManager>();
		levels.Pink = new Sprite("Pink");
		levels.Green = new Sprite("Green");
		levels.LevelButtons = Enumerable.Range(1, 8).Select(i => WithImage("Level" + i, levels.Green)).ToArray();
		levels.Nextbtn = new GameObject("Nextbtn");
		levels.Lockbtn = Hidden("Lockbtn");
		levels.TextLoading = Hidden("TextLoading");
		levels.musicControl = Music();
	}

	static void LoadingScene()
	{
		new GameObject("Loading").AddComponent<Loading>();
	}

	// One builder for all eight levels: the overlays, the clock, and the car with its route of three
	// checkpoints, each named with the index of the one it reveals (the last with their count).
	static void Level()
	{
		var game = new GameObject("GameManager").AddComponent<GameManager>();
		game.ObjectivePanel = new GameObject("ObjectivePanel");
		game.GamePlay = new GameObject("GamePlay");
		game.LevelComplete = Hidden("LevelComplete");
		game.Paused = Hidden("Paused");
		game.LevelFailed = Hidden("LevelFailed");
		game.Pimage = Hidden("Pimage");
		game.CompleteImage = WithImage("CompleteImage", null).GetComponent<Image>();
		game.CompleteImage.fillAmount = 0;
		game.musicControl = Music();

		var timer = new GameObject("Timer").AddComponent<Timer>();
		timer.gameTime = 60;
		timer.mins = WithText("mins");
		timer.secs = WithText("secs");
		timer.MilliSecs = WithText("MilliSecs");
		timer.gamemanager = game.gameObject;
		timer.objectivePanel = game.ObjectivePanel;
		timer.gamePlay = game.GamePlay;

		var car = new GameObject("Car");
		car.transform.position = new Vector3(-10, 0, 0);
		car.AddComponent<Rigidbody>();
		var route = car.AddComponent<checkPointManager>();
		route.checkpoints = new[] { Place("1", "CheckPoint", 10, 0), Place("2", "CheckPoint", 10, -20), Place("3", "CheckPoint", -10, -20) };
		route.checkpoints[1].SetActive(false);
		route.checkpoints[2].SetActive(false);
		Place("Destination", "Goal", -10, -40);
		// Objects have no parents in the stand-in, so the arrow stands still at the origin.
		route.navigationArrow = new GameObject("navigationArrow");
		route.deathParticles = Hidden("deathParticles");
		route.gameManager = game.gameObject;
		route.CollisionCount = WithText("CollisionCount");
		Place("Enemy", "Enemy", 20, 20);
		Place("Wall", "Untagged", -20, 20);
	}

	static GameObject Place(string name, string tag, float x, float z)
	{
		var o = new GameObject(name) { tag = tag };
		o.AddComponent<Collider>();
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}
}

// The start: does the engine's part for the game's scripts. It builds each scene as the game's
// scene holds it, reads one command a line from standard input and prints a status line after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {
	/// <summary>
	/// Shared by Build and Status: each field points at an object of the current scene, or is null
	/// where that level has none.
	/// </summary>
	public static GameObject menu, cam, car, cop;

	public static void Main () {
		// Starts on the main menu before any input; this first load prints no status line, since
		// Main prints one only after each input line.
		Run("load mainMenu");
		string line;
		while ((line = Console.ReadLine()) != null) {
			Run(line);
			Console.WriteLine(Status());
		}
	}

	/// <summary>load NAME, wait S, key escape, hit coin|finish|water|cop, click TYPE METHOD [ARG].</summary>
	public static void Run (string command) {
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0]) {
		case "load":
			// LoadLevel only empties the scene and the pending Invokes, so Build must follow to
			// make the new level's objects.
			Application.LoadLevel(words[1]);
			Build();
			break;
		case "wait":
			// Runs one 0.1-second frame per tenth of a second, rounded: wait 79.5 gives 795
			// frames, wait 0.1 gives one, wait 0.04 none.
			for (int i = 0; i < Math.Round(float.Parse(words[1]) / 0.1f); i++) {
				Step();
			}
			break;
		case "key":
			// The press lasts only the frame Step runs next, since Frame clears pressed keys at
			// its end.
			Input.Press(KeyCode.Escape);
			Step();
			break;
		case "hit":
			if (words[1] == "cop") {
				car.SendMessage("OnCollisionEnter", new Collision { gameObject = cop });
			}
			else {
				// Any word other than cop, finish or coin hits the water; the three coins share
				// the name Coins, so First takes the first one still in the scene.
				string name = words[1] == "finish" ? "finishCollider" : words[1] == "coin" ? "Coins" : "water";
				car.SendMessage("OnTriggerEnter", Object.FindObjectsOfType<Collider>().First(c => c.gameObject.name == name));
			}
			Step();
			break;
		case "click":
			// The method is called by reflection with the remaining words as string arguments; a
			// name the class lacks does nothing.
			MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>().First(b => b.GetType().Name == words[1]);
			Engine.Call(target, words[2], words.Skip(3).ToArray());
			Step();
			break;
		}
	}

	/// <summary>
	/// Rebuilds before the frame when the command itself loaded a level, and after it when a script
	/// loaded one during the frame, so Status sees the new scene.
	/// </summary>
	static void Step () {
		BuildIfEmpty();
		Engine.Frame(0.1f);
		BuildIfEmpty();
	}

	/// <summary>LoadLevel empties the scene; the start then builds the loaded level's.</summary>
	static void BuildIfEmpty () {
		if (Object.FindObjectsOfType<Transform>().Length == 0) {
			Build();
		}
	}

	/// <summary>Builds the loaded level's scene as the game's scene would hold it.</summary>
	public static void Build () {
		string level = Application.loadedLevelName;
		// Cleared first so Status never reads objects of the previous scene.
		menu = cam = car = cop = null;
		if (level == "mainMenu") {
			menu = new GameObject("mainMenu");
			menu.AddComponent<AudioSource>();
			// AddComponent runs Awake at once, so a field set after it, like currenCoins here, is
			// seen by the script only from Start, in the first frame.
			menu.AddComponent<mainMenu>().currenCoins = menu.AddComponent<Text>();
			return;
		}
		cam = new GameObject("Main Camera");
		cam.AddComponent<backPress>();
		// Other levels, such as levelSelectMenu, get only the camera with backPress.
		if (level != "testdrive" && !level.StartsWith("scene")) {
			return;
		}
		foreach (string control in new[] { "Direction", "GasPedalTag", "FrenPedalTag" }) {
			new GameObject(control).tag = control;
		}
		cop = new GameObject("copCar");
		cop.tag = "CopCar";
		// Moves the police car one unit per second along x, which is 0.1 per frame.
		cop.AddComponent<followWayPoint>().hi = new Vector3(1, 0, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		cam.AddComponent<HudController>();
		finishedScreen finished = cam.AddComponent<finishedScreen>();
		// Five children so that children 3 and 4 hold the score and best Texts read by Result; the
		// other two panels have none.
		finished.levelFinishScreen = Panel("levelFinishPanel", 5);
		cam.AddComponent<crashedScreen>().crashPanel = Panel("crashPanel", 0);
		cam.AddComponent<timeoutScreen>().timeOutPanel = Panel("timeOutPanel", 0);
		// Disabled behaviours get no Start or Update from Engine.Frame until enabled.
		cam.GetComponent<crashedScreen>().enabled = cam.GetComponent<timeoutScreen>().enabled = false;
		finished.carrr = car = new GameObject("car");
		car.AddComponent<AudioSource>();
		finishCollision driving = car.AddComponent<finishCollision>();
		driving.coinsCollected = new GameObject("coinsCollected").AddComponent<Text>();
		driving.timeLeftToFinish = new GameObject("timeLeftToFinish").AddComponent<Text>();
		driving.timeLeft = 60;
		// Makes three coins, a finish named finishCollider that keeps the default tag, and water;
		// Run finds each by name.
		foreach (string tag in new[] { "Coins", "Coins", "Coins", "Untagged", "water" }) {
			GameObject thing = new GameObject(tag == "Untagged" ? "finishCollider" : tag);
			thing.tag = tag;
			thing.AddComponent<Collider>();
		}
	}

	/// <summary>An inactive panel; its children 3 and 4, where it has them, hold Texts.</summary>
	static GameObject Panel (string name, int children) {
		GameObject panel = new GameObject(name);
		for (int i = 0; i < children; i++) {
			GameObject child = new GameObject(name + i);
			child.transform.SetParent(panel.transform);
			if (i >= 3) {
				child.AddComponent<Text>();
			}
		}
		// Only the panel goes inactive; its children keep activeSelf true, so their Texts still
		// count in FindObjectsOfType.
		panel.SetActive(false);
		return panel;
	}

	public static string Status () {
		string status = Application.loadedLevelName;
		if (menu != null) {
			status += ": best " + menu.GetComponent<Text>().text + ", music " + (menu.GetComponent<AudioSource>().isPlaying ? "on" : "off");
		}
		if (car != null) {
			finishCollision driving = car.GetComponent<finishCollision>();
			GameObject panel = cam.GetComponent<finishedScreen>().levelFinishScreen;
			string[] open = new[] { panel, cam.GetComponent<crashedScreen>().crashPanel, cam.GetComponent<timeoutScreen>().timeOutPanel }
				.Where(p => p.activeSelf).Select(p => p.name).ToArray();
			Vector3 at = cop.transform.position;
			status += ": time " + driving.timeLeftToFinish.text + ", coins " + driving.coinsCollected.text
				+ ", panels " + (open.Length > 0 ? string.Join(" ", open) : "none")
				+ ", score " + Result(panel, 3) + " best " + Result(panel, 4)
				+ ", car sound " + (car.GetComponent<AudioSource>().enabled ? "on" : "off")
				+ $", cop at {at.x:0.0} {at.y:0.0} {at.z:0.0}";
		}
		// A key counts only when it holds exactly 1; unset keys read as 0.
		string[] unlocked = new[] { "sahne2", "sahne3", "sahne4" }.Where(k => PlayerPrefs.GetInt(k) == 1).ToArray();
		return status + " | coinScore " + PlayerPrefs.GetInt("coinScore")
			+ ", unlocked " + (unlocked.Length > 0 ? string.Join(" ", unlocked) : "none");
	}

	static string Result (GameObject panel, int child) {
		return panel.transform.GetChild(child).gameObject.GetComponent<Text>().text;
	}
}

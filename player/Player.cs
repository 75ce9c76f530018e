// The player: does the Unity player's part for the game's scripts. It builds the scenes (Scenes.cs), runs fixed
// frames, feeds the typed input, reports contacts and prints what a screen and speakers would show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	// Options: --data DIR (the data folder), --server URL (the score server), --account FILE (the Facebook account).
	public static void Main(string[] args)
	{
		// Returns the argument that follows the first occurrence of name. If the option is absent
		// or is the last argument, FirstOrDefault gives null and the fallback is used, so "--data
		// out" gives "out" and a bare "--data" gives "data". The account file falls back to null,
		// which leaves FB.AccountFile unset.
		Func<string, string, string> option = (name, fallback) => args.SkipWhile(a => a != name).Skip(1).FirstOrDefault() ?? fallback;
		Start(option("--data", "data"), option("--server", "http://127.0.0.1:8080/"), option("--account", null));
		string line;
		// QuitCalled is tested before each read, so no further line is consumed once a script
		// calls Application.Quit. End of input also ends the run.
		while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
		{
			// With redirected input the commands would not otherwise appear in the output, so each
			// one is echoed ahead of what it causes.
			if (Console.IsInputRedirected) Engine.Log("> " + line);
			Run(line);
		}
	}

	// A new run of the app: scene 0 with the data folder, score server and account file given.
	public static void Start(string dataFolder, string server, string accountFile)
	{
		// Script statics live for the whole process, so they are cleared here as well as the
		// engine and FB. This lets a second Start in the same process begin like a fresh app.
		Engine.Reset();
		FB.Reset();
		FB.AccountFile = accountFile;
		Util.MenuMoving = Util.Pause = UtilFacebook.FriendsLoadFinished = false;
		UtilFacebook.id = UtilFacebook.first_name = null;
		System.IO.Directory.CreateDirectory(dataFolder);
		// This is set before LoadLevel so that PlayerPrefs, which reloads whenever this path
		// changes, reads prefs.txt from the new folder.
		Application.persistentDataPath = dataFolder;
		Scenes.Server = server;
		// LoadLevel calls BuildScene, so it must be assigned first.
		Engine.BuildScene = Scenes.Build;
		Engine.LoadLevel(0);
	}

	public static void Run(string line)
	{
		// Runs of spaces give no empty words, and a blank line does nothing.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "wait": Wait(Number(w[1])); break;
			// Escape counts as down for exactly one frame, because Step clears keysDown at the
			// frame's end.
			case "back": Input.keysDown.Add(KeyCode.Escape); Engine.Step(); break;
			// Each Press is a frame of its own, with no touch in between. For "swipe 400 100 400
			// 900 0.2" the steps are a Began frame at (400, 100), 12 empty frames, and then an
			// Ended frame at (400, 900).
			case "swipe":
				Press(TouchPhase.Began, Number(w[1]), Number(w[2]));
				Wait(Number(w[5]));
				Press(TouchPhase.Ended, Number(w[3]), Number(w[4]));
				break;
			// The words after METHOD are joined back with single spaces, so a text argument may
			// hold spaces.
			case "click": Click(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); Engine.Step(); break;
			case "hit": Hit(w[1]); Engine.Step(); break;
			case "show": Show(); break;
			case "where": Where(w[1]); break;
			default: Engine.Log("commands: wait S, back, swipe X1 Y1 X2 Y2 S, click OBJECT METHOD [ARG], hit OBJECT, show, where OBJECT"); break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Wait(float seconds)
	{
		// The frame count is rounded. For example, 1 s gives 60 steps, 0.02 s gives 1, and 0.005 s
		// gives none.
		for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) Engine.Step();
	}

	static void Press(TouchPhase phase, float x, float y)
	{
		// This replaces any touches with a single finger 1 touch, which Step clears again after
		// the frame.
		Input.touches = new[] { new Touch { phase = phase, fingerId = 1, position = new Vector2(x, y) } };
		Engine.Step();
	}

	static GameObject Active(string name)
	{
		// Find skips inactive objects and ones awaiting destruction, so a hidden panel's children
		// are reported as missing here.
		GameObject g = GameObject.Find(name);
		if (g == null) Engine.Log("no active object " + name);
		return g;
	}

	// What a button, slider, toggle or tap does: METHOD of a script on OBJECT, or on the object its button drives.
	static void Click(string name, string method, string arg)
	{
		GameObject g = Active(name);
		if (g == null) return;
		Button button = g.GetComponent<Button>();
		// A button that is not interactable refuses the click, as the UI would.
		if (button != null && !button.interactable) { Engine.Log(name + " is not interactable"); return; }
		GameObject target;
		// Arrow buttons map to the level strip, so their methods are looked up on the strip's
		// scripts rather than on the button.
		var scripts = Scenes.Forward.TryGetValue(g, out target) ? target.GetComponents<Component>() : g.GetComponents<Component>();
		foreach (Component c in scripts)
		{
			// Components are searched in order, and within each one the first method of that name
			// taking 0 or 1 parameters (according to whether ARG is given) is taken. Only that
			// single method is called.
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null) continue;
			object[] args = arg == null ? new object[0] : new[] { Argument(arg, m.GetParameters()[0].ParameterType) };
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Engine.Log("error " + e.InnerException); }
			return;
		}
		Engine.Log("no method " + method + " on " + name);
	}

	static object Argument(string arg, Type type)
	{
		// A GameObject argument is matched by name among all scene objects, active or not. No
		// match passes null.
		if (type == typeof(GameObject)) return Engine.Objects.FirstOrDefault(o => o.name == arg);
		// Conversion uses the invariant culture, so "0.5" means one half whatever the machine's
		// locale.
		return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	// The newest thrown ball touches OBJECT: its trigger if it holds one, else its collider.
	static void Hit(string name)
	{
		// FindObjectsOfType follows the engine's object list, to which Instantiate appends copies,
		// so the last thrown Flummi is the most recently spawned one.
		Flummi ball = UnityEngine.Object.FindObjectsOfType<Flummi>().LastOrDefault(f => f.thrown);
		GameObject g = Active(name);
		if (ball == null) Engine.Log("no ball in play");
		if (ball == null || g == null) return;
		// For "hit Basket", the bucket's MeshCollider and its Rim collider are not triggers but
		// BasketTrigger's is, so the contact goes to BasketTrigger as OnTriggerEnter. For "hit
		// Floor" no trigger exists and a collision is sent.
		Collider trigger = g.GetComponentsInChildren<Collider>().FirstOrDefault(c => c.isTrigger);
		Engine.Contact(ball.gameObject, trigger != null ? trigger.gameObject : g);
	}

	static void Show()
	{
		Engine.Log("level " + Application.loadedLevel);
		foreach (GameObject g in Engine.Objects.Where(o => o.activeInHierarchy))
		{
			if (g.GetComponent<Menu>() != null) Engine.Log("panel " + g.name);
			Text t = g.GetComponent<Text>();
			// Disabled or empty Text is left out. TextMesh has no enabled flag, so only empty
			// TextMesh text is skipped.
			if (t != null && t.enabled && t.text != "") Engine.Log("text " + g.name + ": " + t.text);
			TextMesh m = g.GetComponent<TextMesh>();
			if (m != null && m.text != "") Engine.Log("text " + g.name + ": " + m.text);
			Button b = g.GetComponent<Button>();
			if (b != null && !b.interactable) Engine.Log("button " + g.name + " disabled");
		}
	}

	static void Where(string name)
	{
		GameObject g = Active(name);
		if (g == null) return;
		// Objects without a Renderer print only position and angles. Otherwise the colour is that
		// of the first material.
		Renderer r = g.renderer;
		Engine.Log(name + " at " + g.transform.position + " turned " + g.transform.eulerAngles + (r == null ? "" :
			" shadows " + (r.castShadows ? "on" : "off") + string.Format(CultureInfo.InvariantCulture, " colour ({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r.material.color.r, r.material.color.g, r.material.color.b, r.material.color.a)));
	}
}

// The scenes that the Unity editor would hold, built in code: the objects that the scripts find by name and the
// fields the editor would set. Scene 0 is the menu, 1-5 the levels.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static string Server;
	// A button object and the object whose script its click calls.
	public static readonly Dictionary<GameObject, GameObject> Forward = new Dictionary<GameObject, GameObject>();
	/// <summary>
	/// The same two shader objects are used by every material built here and are handed to Level2
	/// and Level5 for their material swaps.
	/// </summary>
	static readonly Shader Spec = new Shader { name = "Specular" }, Trans = new Shader { name = "Transparent" };

	public static void Build(int level)
	{
		// Its keys are buttons of the previous scene, which LoadLevel has just destroyed, so the
		// map is emptied before new entries are added.
		Forward.Clear();
		// Objects built with a null parent are roots. LoadLevel wakes each root after Build
		// returns, so Awake runs only once the whole scene exists.
		SaveLoad saver = New<SaveLoad>("Saver", null);
		SoundManager sounds = New<SoundManager>("SoundManager", null);
		// Every public AudioSource field of SoundManager gets its own child object named after the
		// field, so the printed "sound" lines show the field name. Fields whose names start with
		// "music" keep priority 128 and the rest get 64.
		foreach (FieldInfo f in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
		{
			AudioSource source = New<AudioSource>(f.Name, sounds);
			source.priority = f.Name.StartsWith("music") ? 128 : 64;
			f.SetValue(sounds, source);
		}
		HighScore hs = New<HighScore>("HighScore", null);
		hs.UploadURL = Server + "upload?id=";
		hs.RetrieveURL = Server + "score?id=";
		hs.RetrieveWorld = Server + "world?level=";
		// A holder is made in every scene. Its Awake destroys any copy after the first, so friends
		// loaded in the menu survive into the levels.
		New<FBFriendsHolder>("FacebookFriends", null);
		Advertizer ads = New<Advertizer>("Ads", null);
		ads.AppID = "1000001";
		ads.TestMode = true;
		Camera cam = New<Camera>("Main Camera", null);
		// Camera.main finds the camera by this tag.
		cam.gameObject.tag = "MainCamera";
		Shaded("Sky", null).gameObject.tag = "noshadow";
		// The panel is called OptionsPanel in the menu and OptionsMenu in the levels, and it
		// starts hidden in both. The volume and shadow controls below are built as its children.
		Menu options = Panel(level == 0 ? "OptionsPanel" : "OptionsMenu", false);
		foreach (string volume in new[] { "Music", "Sound" })
		{
			// Each volume label is a ButtonText bound to the slider of the same name. For example,
			// "MusicText" drives "MusicSlider", and its TextKey is "Music".
			ButtonText label = Label(volume + "Text", options, volume).gameObject.AddComponent<ButtonText>();
			label.TextKey = volume;
			label.isSlider = true;
			label.slider = New<Slider>(volume + "Slider", options);
		}
		Label("ShadowsText", options, "Shadows");
		ToggleShadow toggle = New<ToggleShadow>("ShadowToggle", options);
		// The Toggle sits on the same object as ToggleShadow and is handed to it directly.
		toggle.toggle = toggle.gameObject.AddComponent<Toggle>();
		if (level == 0)
		{
			// In the menu SetShadows sits on the saver. Level adds it for levels 1 to 4, while
			// level 5 gets SetShadowsLevel5 instead.
			saver.gameObject.AddComponent<SetShadows>().saver = saver;
			Menu0(saver, sounds, hs, options, cam);
		}
		else
			Level(level, saver, options, cam);
	}

	static void Menu0(SaveLoad saver, SoundManager sounds, HighScore hs, Menu options, Camera cam)
	{
		cam.gameObject.AddComponent<MainMenuCam>().rot = new Vector3(0, 5, 0);
		Shaded("Background", null).gameObject.AddComponent<BGRotate>().axis = new Vector3(0, 10, 0);
		GameObject character = Shaded("Character", null).gameObject;
		character.AddComponent<Animation>();
		character.AddComponent<AutoRotateObject>();
		DreamEffect dream = New<DreamEffect>("Dream", null);
		dream.speed = 1;
		dream.Thresh = new Vector3(0.2f, 0.2f, 0.2f);
		dream.axis = new Vector3(0, 0, 0.1f);
		DreamEffect2 dream2 = New<DreamEffect2>("Dream2", null);
		dream2.move = new Vector3(1, 0, 0);
		dream2.speed = 1;
		dream2.Duration = 3;
		New<Animation>("PanelDown", null).gameObject.AddComponent<PanelMove>();

		// Only MainPanel starts visible, and every other panel is built with OnAtStart false.
		Menu main = Panel("MainPanel", true);
		// Each label's object name is its localization key plus "Text". For example, "PlayText"
		// gets a LocalizedText with the key "Play".
		foreach (string key in new[] { "Play", "Options", "Quit", "Credits", "Login", "World" })
			Label(key + "Text", main, key);
		for (int level = 1; level <= 5; level++)
		{
			// One Best label is built for each of levels 1 to 5, each reading that level's best
			// score through the saver. Its text field is the Text on the same object.
			HighScoreOffline best = Label("Best" + level, main, null).gameObject.AddComponent<HighScoreOffline>();
			best.level = level;
			best.saver = saver;
			best.text = best.GetComponent<Text>();
		}
		New<UtilFacebook>("LoginButton", main);
		New<LinkToMarket>("Market", main).packageName = "com.example.ballgame";
		New<CreditsText>("Credits", main).anim = New<Animator>("CreditsRoll", main);

		Menu choose = Panel("LevelChoosePanel", false);
		LevelSwitch strip = UI<LevelSwitch>("LevelStrip", choose);
		strip.leftButton = New<Button>("LeftButton", choose);
		// The left arrow starts disabled, so "click LeftButton M" at first only prints "LeftButton
		// is not interactable".
		strip.leftButton.interactable = false;
		strip.rightButton = New<Button>("RightButton", choose);
		// Both arrows forward to the strip, so "click RightButton M" calls M on LevelSwitch.
		Forward[strip.leftButton.gameObject] = Forward[strip.rightButton.gameObject] = strip.gameObject;

		Menu quit = Panel("YesNoQuit", false);
		Label("QuitQuestion", quit, "QuitQuestion");

		Menu world = Panel("WorldPanel", false);
		WorldScores list = New<WorldScores>("WorldList", world);
		list.hs = hs;
		list.LoadingText = Label("LoadingText", world, "Loading");
		// The row template is built in the scene and then pulled out by Prefab together with its
		// RowText child. It is never woken or found by name, and only copies made from it with
		// Instantiate take part.
		GameObject row = New("Row", null, typeof(RectTransform));
		Label("RowText", row.transform, null);
		list.highscoreField = Engine.Prefab(row);

		BackButtonMain back = New<BackButtonMain>("BackButton", null);
		back.OptionsPanel = options;
		back.LevelChoosePanel = choose;
		back.MainPanel = main;
		back.YesNoQuit = quit;
		back.saver = saver;
		back.soundManager = sounds;
	}

	static void Level(int level, SaveLoad saver, Menu options, Camera cam)
	{
		Game game = New<Game>("Game", null);
		game.lives = 3;
		game.LifeText = Label("LifeText", null, null);
		game.ScoreText = Label("ScoreText", null, null);
		game.FireWorks = New<ParticleEmitter>("FireWorks", null);
		// The Floor has a plain collider and no trigger child, so "hit Floor" sends
		// OnCollisionEnter to both the Floor and the ball.
		Shaded("Floor", null).gameObject.AddComponent<Collider>();

		Throw thrower = cam.gameObject.AddComponent<Throw>();
		thrower.game = game;
		thrower.ShootStart = New("ShootStart", null).transform;
		thrower.ShootStart.position = new Vector3(0, 1, 0);
		thrower.collisionemit = New<ParticleEmitter>("Sparks", null);
		// The ball template carries the "flummi" tag, a body, a collider and Flummi. Prefab then
		// removes it from the scene, so its own Flummi never starts, and only copies spawned by
		// Throw play.
		Renderer ball = Shaded("Ball", null);
		ball.gameObject.tag = "flummi";
		ball.gameObject.AddComponent<Rigidbody>();
		ball.gameObject.AddComponent<Collider>();
		ball.gameObject.AddComponent<Flummi>();
		thrower.Flummi = Engine.Prefab(ball.gameObject);

		Menu end = Panel("EndMenu", false);
		EndText endText = end.gameObject.AddComponent<EndText>();
		endText.highScoreText = Label("HighscoreText", end, null);
		endText.newHighscore = Label("NewHighscoreText", end, null);
		endText.ScoreShow = Label("ScoreShow", end, null);
		HighScoreOffline best = Label("Best", end, null).gameObject.AddComponent<HighScoreOffline>();
		best.level = level;
		best.saver = saver;
		best.game = game;
		best.text = best.GetComponent<Text>();
		Button restart = New<Button>("RestartButton", end);
		Label("RestartText", restart, "Restart");
		Label("MainMenuText", end, "MainMenu");
		HSPanel strip = UI<HSPanel>("HSPanel", end);
		strip.level = level;
		strip.Deactivate = new[] { restart.gameObject };
		// The window and its Name, Score and Pic children are built, then removed by Prefab.
		// Instantiate later remaps these fields to the copy's own children.
		HighscoreWindow window = UI<HighscoreWindow>("Window", null);
		window.Name = Label("Name", window, null);
		window.Highscore = Label("Score", window, null);
		window.Pic = New<Image>("Pic", window);
		window.MyNameColor = Color.blue;
		strip.HighscoreWindowPrefab = Engine.Prefab(window.gameObject);
		// Both fields of Game refer to the same end panel.
		game.endMenu = game.EndMenu = end;
		game.HsOffline = best;
		game.hsPanel = strip;
		game.OptionsMenu = options;
		game.PauseMenu = Panel("PauseMenu", false);
		Label("ResumeText", game.PauseMenu, "Resume");
		Label("EndGameText", game.PauseMenu, "EndGame");
		game.YesNoMenu = Panel("YesNoMenu", false);
		Label("QuitQuestion", game.YesNoMenu, "QuitQuestion");

		// Both TextMesh objects are shared by every BucketHit and by Painting, and only the first
		// one carries an Animator.
		TextMesh[] texts = { New<TextMesh>("GameText", null), New<TextMesh>("GameTextShadow", null) };
		texts[0].gameObject.AddComponent<Animator>();
		// This builds one bucket with its own two materials, a MeshCollider and a body without
		// gravity, so Rigidbody.Move leaves it still. It adds a "Rim" child tagged "basket", so a
		// collision with it plays Flummi's basket sound. It also adds a NameTrigger child holding
		// BucketHit and a trigger collider. The BucketHit is returned, so its transform.parent is
		// the bucket.
		Func<string, int, BucketHit> basket = (name, index) =>
		{
			Renderer bucket = Shaded(name, null);
			bucket.materials = new[] { new Material(Spec) { color = new Color(1, 1, 1) }, new Material(Spec) { color = new Color(1, 1, 1) } };
			bucket.gameObject.AddComponent<MeshCollider>();
			bucket.gameObject.AddComponent<Rigidbody>().useGravity = false;
			New<Collider>("Rim", bucket).gameObject.tag = "basket";
			BucketHit hit = New<BucketHit>(name + "Trigger", bucket);
			hit.gameObject.AddComponent<Collider>().isTrigger = true;
			hit.GameTexts = texts;
			hit.TextTransform = hit.transform;
			hit.ScoreColor = new Color(1, 1, 0);
			hit.SwishColor = new Color(0, 1, 0);
			// The index is 0 for the single basket, 1 and 2 in level 2, and 1 to 7 in level 5.
			hit.index = index;
			return hit;
		};
		if (level == 2)
		{
			Level2 level2 = New<Level2>("Level2", null);
			level2.game = game;
			basket("bucket", 1).level2 = level2;
			basket("basket2", 2).level2 = level2;
			// Find works here because the buckets were just built as active roots.
			level2.bucket1 = GameObject.Find("bucket");
			level2.bucket2 = GameObject.Find("basket2");
			level2.bucketFloor1 = New("BucketFloor1", null);
			level2.bucketFloor2 = New("BucketFloor2", null);
			level2.transMat1 = new Material(Trans) { color = new Color(1, 1, 1) };
			level2.transMat2 = new Material(Trans) { color = new Color(1, 1, 1) };
			level2.normMat1 = new Material(Spec) { color = new Color(1, 1, 1) };
			level2.normMat2 = new Material(Spec) { color = new Color(1, 1, 1) };
			level2.TransSpec = level2.TransSpec2 = Trans;
			level2.Spec = Spec;
		}
		else if (level == 5)
		{
			Level5 level5 = New<Level5>("Level5", null);
			// Each entry is the bucket object, the parent of its trigger. For i = 3 this gives
			// "Bucket3", the parent of "Bucket3Trigger".
			level5.Buckets = Enumerable.Range(1, 7).Select(i => basket("Bucket" + i, i).transform.parent.gameObject).ToArray();
			level5.BucketRenderer = level5.Buckets.Select(b => b.renderer).ToArray();
			// Buckets 2 to 7 are switched off before LoadLevel wakes the scene. Their scripts
			// therefore get no Awake until SetActive(true) wakes them.
			foreach (GameObject bucket in level5.Buckets.Skip(1)) bucket.SetActive(false);
			level5.Spec = Spec;
			level5.Trans = Trans;
			level5.normMat1 = new Material(Spec) { color = new Color(1, 1, 1) };
			level5.normMat2 = new Material(Spec) { color = new Color(1, 1, 1) };
			// There are as many colours here as buckets, seven.
			level5.Colors = new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0), new Color(1, 0, 1), new Color(0, 1, 1), new Color(1, 0.5f, 0) };
			game.lvl5 = level5;
			// SetShadowsLevel5 gets the renderers of all seven buckets, including the hidden ones.
			SetShadowsLevel5 shadows = saver.gameObject.AddComponent<SetShadowsLevel5>();
			shadows.saver = saver;
			shadows.Buckets = level5.BucketRenderer;
		}
		else
		{
			// Levels 1, 3 and 4 share a single basket with index 0.
			BucketHit hit = basket("Basket", 0);
			if (level == 1)
			{
				Painting painting = New<Painting>("Painting", null);
				painting.game = game;
				painting.GameTexts = texts;
				// SoundManager was built earlier in Build, so this Find succeeds.
				painting.soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
				painting.gameObject.AddComponent<Rigidbody>();
				// Rigidbody.Move skips any body that holds a HingeJoint, so the painting stays
				// where it is.
				painting.gameObject.AddComponent<HingeJoint>();
				painting.gameObject.AddComponent<Collider>();
			}
			if (level == 3)
				hit.fan = New<Fan>("FanScript", null);
			if (level == 4)
			{
				Mecha mecha = New<Mecha>("Mecha", null);
				mecha.gameObject.AddComponent<Rigidbody>().useGravity = false;
				// The basket is the bucket object, the parent of the returned trigger.
				mecha.Basket = hit.transform.parent;
				mecha.speed = 2;
				mecha.turnSpeed = 0.3f;
				mecha.axis = Vector3.up;
				// The four wheels are children of Mecha and are named Wheel1 to Wheel4.
				mecha.Wheels = Enumerable.Range(1, 4).Select(i => New("Wheel" + i, mecha).transform).ToArray();
				mecha.WheelAxis = new Vector3(10, 0, 0);
			}
		}
		if (level != 5)
			saver.gameObject.AddComponent<SetShadows>().saver = saver;
	}

	static GameObject New(string name, Component parent, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		// Because worldPositionStays is false, the local position stays zero, so a child starts at
		// its parent's position.
		if (parent != null) g.transform.SetParent(parent.transform, false);
		return g;
	}

	static T New<T>(string name, Component parent) where T : Component
	{
		return New(name, parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>
	/// With RectTransform among the types, the object's transform is a RectTransform.
	/// </summary>
	static T UI<T>(string name, Component parent) where T : Component
	{
		return New(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();
	}

	/// <summary>
	/// A null key leaves the Text without LocalizedText, for the scripts to fill in.
	/// </summary>
	static Text Label(string name, Component parent, string key)
	{
		GameObject g = New(name, parent, typeof(RectTransform), typeof(Text), typeof(Animator));
		if (key != null) g.AddComponent<LocalizedText>().localizedKey = key;
		return g.GetComponent<Text>();
	}

	/// <summary>
	/// Each shaded object gets its own white Specular material.
	/// </summary>
	static Renderer Shaded(string name, Component parent)
	{
		Renderer r = New<Renderer>(name, parent);
		r.materials = new[] { new Material(Spec) { color = new Color(1, 1, 1) } };
		return r;
	}

	static Menu Panel(string name, bool onAtStart)
	{
		GameObject g = New(name, null, typeof(RectTransform), typeof(Animation), typeof(Menu));
		Menu menu = g.GetComponent<Menu>();
		menu.OnAtStart = onAtStart;
		// Menu finds its Animation on the same panel object.
		menu.panelAnim = g.GetComponent<Animation>();
		return menu;
	}
}

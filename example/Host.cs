// The host's part, which Unity does for the game: it registers the four scenes in build order, builds in code
// the objects of each that the scripts look up or are attached to (blank placeholder sprites), and turns the
// events typed on standard input, one a line, into the engine stand-in's calls, running a frame after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// The number of levels: SelectLevel makes one button for each of levels 1 to 6, and GamePlay
	/// makes one map object for each.
	/// </summary>
	const int Maps = 6;
	/// <summary>
	/// Ten sprites, one per digit from 0 to 9 and indexed by it; Number hands this same array to
	/// every score and level display.
	/// </summary>
	static readonly Sprite[] digits = Enumerable.Range(0, 10).Select(i => new Sprite("num" + i)).ToArray();

	public static void Main()
	{
		Register();
		Console.WriteLine("events: tap NAME [X Y] | drag NAME X Y | hit NAME OTHER | send NAME MESSAGE [VALUE] | spawn nextlevel|gameover | wait SECONDS | show NAME | prefs");
		Engine.Load(0);
		// Load builds the menu and runs Awake; this first frame runs Start, so the menu is live
		// before the first event.
		Engine.Frame();
		// Each line of standard input is one event, read until input ends. An exception, such as
		// an unknown object name or a missing argument, is printed and only ends that event.
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try { Do(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}

	// The leaderboard is the server at the setting SCORE_URL, by default the stand-in's address.
	public static void Register()
	{
		// Page names are appended to the setting as it stands, so it needs its trailing slash.
		string url = Environment.GetEnvironmentVariable("SCORE_URL") ?? "http://127.0.0.1:8089/sc/";
		cls_public.urlUpScore = url + "score.jsp?";
		// The query is left open after page= so that a page number can follow it.
		cls_public.urlTopPlayer = url + "GetDC?game_id=" + cls_public.score_id + "&page=";
		// Clearing first means Register can run again without duplicate scenes. The order of the
		// Adds is the build index: menu 0, select_level 1, game_play 2, highscore 3.
		// Engine.Load(index) and Application.LoadLevel rely on this order.
		Engine.Scenes.Clear();
		Engine.Scenes.Add(("menu", Menu));
		Engine.Scenes.Add(("select_level", SelectLevel));
		Engine.Scenes.Add(("game_play", GamePlay));
		Engine.Scenes.Add(("highscore", HighScore));
	}

	/// <summary>
	/// Input events (tap, drag, hit, send and a valid spawn) break out of the switch and get one
	/// frame afterwards. The wait, show and prefs commands and unknown events return with no extra
	/// frame. A blank line does nothing.
	/// </summary>
	public static void Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			// Without both coordinates the tap lands on the object's world position, so "tap bg 10
			// 20" taps at (10, 20). "tap bg 10" ignores the 10 and taps the object itself.
			case "tap": GameObject go = Named(w[1]); Engine.Tap(go, w.Length > 3 ? At(w[2], w[3]) : go.transform.position); break;
			case "drag": Engine.Drag(Named(w[1]), At(w[2], w[3])); break;
			case "hit": Engine.Hit(Named(w[1]), Named(w[2])); break;
			case "send":
				// The value is passed as a typed argument, as Value gives it, so the receiving
				// method gets a bool or int where the text parses as one.
				if (w.Length > 3) Named(w[1]).SendMessage(w[2], Value(w[3])); else Named(w[1]).SendMessage(w[2]);
				break;
			// The marble chain, which is not part of this code, puts a banner on screen when the level ends.
			case "spawn" when w[1] == "nextlevel" || w[1] == "gameover": Engine.Build(() => Banner(w[1] == "nextlevel")); break;
			// Wait runs its own frames in 1/30 s steps, so this returns to avoid one more. The
			// invariant culture makes "0.5" parse the same under any locale.
			case "wait": Engine.Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); return;
			case "show": Show(Named(w[1])); return;
			case "prefs": foreach (var p in Engine.Prefs) Console.WriteLine(p.Key + " = " + p.Value); return;
			default: Console.WriteLine("error: unknown event " + line); return;
		}
		// Runs Start for new scripts and Update for all of them, steps coroutines and removes
		// destroyed objects. It also performs any scene load requested during the event.
		Engine.Frame();
	}

	/// <summary>
	/// Finds the first scene object with that exact name. Objects turned into prefabs are not in
	/// the scene and are never found.
	/// </summary>
	static GameObject Named(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);
	static Vector3 At(string x, string y) => new Vector3(float.Parse(x, CultureInfo.InvariantCulture), float.Parse(y, CultureInfo.InvariantCulture));
	/// <summary>
	/// Tries bool before int, so "true" gives true, "7" gives 7 and "abc" stays a string.
	/// </summary>
	static object Value(string s) => bool.TryParse(s, out bool b) ? b : int.TryParse(s, out int i) ? i : s;

	/// <summary>
	/// Prints the object and only its direct children. The rotation is z in degrees with at most
	/// one decimal.
	/// </summary>
	static void Show(GameObject go)
	{
		Console.WriteLine(Info(go) + " rotation=" + go.transform.rotation.eulerAngles.z.ToString("0.#", CultureInfo.InvariantCulture));
		for (int i = 0; i < go.transform.childCount; i++) Console.WriteLine("  " + Info(go.transform.GetChild(i).gameObject));
	}

	static string Info(GameObject go)
	{
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		UILabel label = go.GetComponent<UILabel>();
		// Uses Object's bool conversion, so a missing or destroyed component adds nothing, and a
		// renderer with no sprite shows "none".
		return go.name + " scale=" + go.transform.localScale + (sprite ? " sprite=" + (sprite.sprite ? sprite.sprite.name : "none") : "") + (label ? " text=\"" + label.text + "\"" : "");
	}

	/// <summary>
	/// The object joins the scene through the GameObject constructor. x and y are local to the
	/// parent, or world coordinates when there is no parent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	/// <summary>
	/// Makes a new object at the parent's origin with the default tag and attaches one T to it.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();
	static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite(n)).ToArray();

	/// <summary>
	/// Creates child objects slot0, slot1 and so on, each with a SpriteRenderer, one per digit
	/// place.
	/// </summary>
	static GameObject[] Digits(GameObject parent, int count) =>
		Enumerable.Range(0, count).Select(i => Add<SpriteRenderer>("slot" + i, parent).gameObject).ToArray();

	/// <summary>
	/// Wires the slots and digit sprites into a score or level display. For any other component the
	/// slots are still created but nothing is assigned.
	/// </summary>
	static void Number(Component shown, int slots)
	{
		GameObject[] slot = Digits(shown.gameObject, slots);
		if (shown is cls_score_ctrl score) { score._scores = slot; score._numbers = digits; }
		if (shown is cls_level_ctrl level) { level._levels = slot; level._numbers = digits; }
	}

	static void SoundManager()
	{
		GameObject go = Obj("sound_manager");
		go.AddComponent<AudioSource>();
		// The clips are in the order of the Sound enum (click, swap), because Play_Sound indexes
		// _clips by (int)Sound.
		go.AddComponent<cls_sound_manager_ctrl>()._clips = new[] { new AudioClip("click"), new AudioClip("swap") };
	}

	static void Menu()
	{
		SoundManager();
		// The about panel starts at scale zero, invisible.
		Obj("bg_about").transform.localScale = Vector3.zero;
		foreach (string name in new[] { "btn_about", "btn_score", "btn_start", "btn_ok" }) Add<cls_btn_ctrl>(name);
		cls_btn_sound sound = Add<cls_btn_sound>("btn_sound");
		sound.gameObject.AddComponent<SpriteRenderer>();
		sound.state_sounds = Sprites("sound_off", "sound_on");
	}

	static void SelectLevel()
	{
		cls_select_level_ctrl ctrl = Add<cls_select_level_ctrl>("select_level");
		ctrl.btn_next = Add<cls_btn_select_level>("bt_next").gameObject;
		ctrl.btn_pre = Add<cls_btn_select_level>("btn_pre").gameObject;
		for (int level = 1; level <= Maps; level++)
		{
			// Two levels share a page through integer division: levels 1 and 2 give page1, 3 and 4
			// give page2, 5 and 6 give page3. Find reuses the page that the odd level created.
			GameObject page = GameObject.Find("page" + (level + 1) / 2) ?? Obj("page" + (level + 1) / 2);
			GameObject go = Obj("level" + level, page);
			go.AddComponent<SpriteRenderer>();
			go.AddComponent<PolygonCollider2D>();
			cls_btn_level_ctrl btn = go.AddComponent<cls_btn_level_ctrl>();
			btn._level = level;
			btn._sprites = Sprites("level_open", "level_locked");
			Number(go.AddComponent<cls_level_ctrl>(), 1);
		}
		Add<cls_btn_ctrl>("bt_back");
	}

	static void GamePlay()
	{
		// Camera.main looks the camera up with FindObjectOfType, so the scene needs this object.
		Add<Camera>("Main Camera");
		cls_singleton_game game = Add<cls_singleton_game>("singleton");
		game.maps = Enumerable.Range(1, Maps).Select(i => Obj("map" + i)).ToArray();
		game._type_marbles = Enum.GetValues<marble>().ToList();
		// The same point as the launcher below, and btn2 also sits there.
		game._pos_gun = new Vector3(240, 80);
		game._distan_btn2 = 50;
		Add<cls_system_game_ctrl>("system");
		SoundManager();
		// The "gun" tag is how cls_system_game_ctrl finds the launcher to send it Init.
		GameObject gun = Obj("launcher", null, 240, 80, "gun");
		// One prefab per colour, in enum order. Each is taken out of the scene, so it is never
		// found or woken and exists only to be copied.
		gun.AddComponent<cls_gun_ctrl>()._go_marbles = Enum.GetValues<marble>().Select(m =>
		{
			GameObject prefab = Obj(m.ToString());
			prefab.AddComponent<SpriteRenderer>().sprite = new Sprite(m.ToString());
			prefab.AddComponent<Rigidbody2D>().isKinematic = true;
			prefab.AddComponent<cls_marble_ctrl>();
			return Engine.Prefab(prefab);
		}).ToList();
		Obj("btn1", null, 180, 40, "btn1").AddComponent<cls_game_click_ctrl>();
		Obj("btn2", null, 240, 80, "btn2").AddComponent<cls_game_click_ctrl>();
		Obj("bg", null, 240, 400, "bg").AddComponent<cls_game_click_ctrl>();
		Add<cls_bound_over>("bound");
		GameObject top = Obj("bg_top");
		Number(Add<cls_score_ctrl>("Score", top), 6);
		Number(Add<cls_score_ctrl>("Best_Score", top), 6);
		Number(Add<cls_level_ctrl>("level", top), 2);
		GameObject menu = Obj("mnu_pause");
		foreach (string name in new[] { "bt_resume", "bt_reply", "bt_menu" }) Add<cls_pause_ctrl>(name, menu);
		// The pause buttons are children of mnu_pause, and Prefab removes them from the scene
		// recursively. So the pause menu is absent until bt_pause copies it in.
		Add<cls_pause_ctrl>("bt_pause")._mnu_menu = Engine.Prefab(menu);
	}

	/// <summary>
	/// Builds the end-of-level panel, named nextlevel when complete is true and gameover otherwise.
	/// It has three star slots with off and on sprites, score displays and three buttons.
	/// </summary>
	static void Banner(bool complete)
	{
		GameObject banner = Obj(complete ? "nextlevel" : "gameover");
		cls_star_ctrl stars = Add<cls_star_ctrl>("stars", banner);
		stars._go_star = Digits(stars.gameObject, 3);
		stars._sprites = Sprites("star_off", "star_on");
		// Both panel scripts get the stars object, so the star display is the same either way.
		if (complete) banner.AddComponent<cls_nextlevel>()._go_star = stars.gameObject;
		else banner.AddComponent<cls_gameover>()._go_star = stars.gameObject;
		Number(Add<cls_score_ctrl>("Score", banner), 6);
		Number(Add<cls_score_ctrl>("Best_Score", banner), 6);
		foreach (string name in new[] { "bt_next", "bt_reply", "bt_menu" }) Add<cls_btn_banner_ctrl>(name, banner);
	}

	static void HighScore()
	{
		SoundManager();
		cls_bg_box_ctrl box = Add<cls_bg_box_ctrl>("box");
		box._go_loading = Add<UILabel>("loading").gameObject;
		box._go_btn_reload = Obj("btn_reload");
		// The reload button starts at scale zero, invisible.
		box._go_btn_reload.transform.localScale = Vector3.zero;
		cls_hight_score scores = Add<cls_hight_score>("scores");
		scores._go_root_grid = Add<UIGrid>("grid", scores.gameObject).gameObject;
		GameObject row = Obj("row");
		foreach (string name in new[] { "rank", "name", "score" }) Add<UILabel>(name, row);
		// The row with its rank, name and score labels becomes a prefab, so it is copied under the
		// grid rather than shown itself.
		scores._go_item = Engine.Prefab(row);
		Add<cls_btn_ctrl>("btn_back");
	}
}

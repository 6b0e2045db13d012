/*
 * Plays the game's scenes through Play's typed event strings, then checks scales, sprite names,
 * PlayerPrefs values and the loaded scene name. A test that needs saved values sets PlayerPrefs
 * before calling Start, because the scene reads them when it loads. Start loads a scene and runs
 * one frame. Do hands each event to Host in turn, so a wait must come before any assertion on a
 * timed change. Scale reads localScale.x, where 0 means hidden and 1 means shown. The last tests
 * call helpers directly: the Android bridge, map sizes, animation listeners and digit display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : Play
{
	/// <summary>
	/// current_level must be set before game_play loads. The 2.1-second wait passes the start
	/// delay, after which the launcher is shown and _start_time is true.
	/// </summary>
	static void StartLevel(int level)
	{
		PlayerPrefs.SetInt("current_level", level);
		Start("game_play");
		Do("wait 2.1");
	}

	/// <summary>
	/// Reads the marble kind held by a button's "item" child. btn2 holds the marble fired next, and
	/// btn1 holds the one that moves into btn2 after a shot.
	/// </summary>
	static marble Preview(string button) => Find(button).transform.FindChild("item").GetComponent<cls_marble_ctrl>()._marble;

	[Fact]
	public void MainMenu_AboutBlocksScoreAndStart()
	{
		Start("menu");
		Do("tap btn_about", "wait 1");
		// While the about panel is open, start and score taps do nothing, so the scene stays on
		// menu.
		Assert.Equal(1, Scale("bg_about"));
		Do("tap btn_start", "wait 1", "tap btn_score", "wait 1");
		Assert.Equal("menu", Application.loadedLevelName);
		// The start tap changes scene after a delay: at 0.9 s the scene is still menu, and 0.1 s
		// later it is select_level.
		Do("tap btn_ok", "wait 1", "tap btn_start", "wait 0.9");
		Assert.Equal(0, Scale("bg_about"));
		Assert.Equal("menu", Application.loadedLevelName);
		Do("wait 0.1");
		Assert.Equal("select_level", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("max_level_complete"));
		Start("menu");
		Do("tap btn_score", "wait 1");
		Assert.Equal("highscore", Application.loadedLevelName);
	}

	/// <summary>
	/// The sound button grows from scale 0 to 1 within the first 2 seconds.
	/// </summary>
	[Fact]
	public void SoundSwitch_FlipsTheSavedSoundAndSilences()
	{
		Start("menu");
		Assert.Equal(0, Scale("btn_sound"));
		Do("wait 2");
		Assert.Equal(1, Scale("btn_sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Do("tap btn_sound");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal("sound_off", Sprites("btn_sound"));
		// With sound saved as 0, Play_Sound writes nothing to the console. Once sound is switched
		// back on, it prints the sound's name.
		Assert.Empty(Output(() => Get<cls_sound_manager_ctrl>().Play_Sound(Sound.click)));
		Do("tap btn_sound");
		Assert.Equal("sound_on", Sprites("btn_sound"));
		Assert.Equal("sound: swap", Output(() => Get<cls_sound_manager_ctrl>().Play_Sound(Sound.swap)).Trim());
	}

	[Fact]
	public void LevelSelect_UnlocksUpToMaxAndPlays()
	{
		// A max_level_complete of 3 opens levels 1 to 3. Level 4 gets the locked sprite and its
		// first child is hidden at scale 0.
		PlayerPrefs.SetInt("max_level_complete", 3);
		Start("select_level");
		Do("wait 0.5");
		Assert.Equal(1, Scale("page1"));
		Assert.Equal("level_open num3", Sprites("level3"));
		Assert.Equal("level_locked num4", Sprites("level4"));
		Assert.Equal(0, Find("level4").transform.GetChild(0).localScale.x);
		Do("tap bt_next", "wait 1");
		Assert.Equal(0, Scale("page1"));
		Assert.Equal(1, Scale("page2"));
		// Tapping a locked level keeps the scene. Tapping an open level loads game_play and saves
		// the level as current_level.
		Do("tap level4");
		Assert.Equal("select_level", Application.loadedLevelName);
		Do("tap level3");
		Assert.Equal("game_play", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("current_level"));
		Start("select_level");
		Do("tap bt_back", "wait 1");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelect_PagingStopsAtPagesOneAndThree()
	{
		// The pages clamp at 1 and 3. Going back from page 1 leaves the group at 1 with btn_pre
		// hidden, and the third next tap from page 1 stays on page 3 with bt_next hidden.
		Start("select_level");
		Do("tap btn_pre", "wait 1");
		Assert.Equal(1, Get<cls_select_level_ctrl>()._current_group);
		Assert.Equal(0, Scale("btn_pre"));
		Do("tap bt_next", "wait 1", "tap bt_next", "wait 1", "tap bt_next", "wait 1");
		Assert.Equal(3, Get<cls_select_level_ctrl>()._current_group);
		Assert.Equal(1, Scale("page3"));
		Assert.Equal(0, Scale("bt_next"));
	}

	[Fact]
	public void LevelSelect_ReplayingTheCurrentLevelResetsTheScore()
	{
		PlayerPrefs.SetInt("max_level_complete", 6);
		PlayerPrefs.SetInt("current_level", 2);
		PlayerPrefs.SetInt("score", 50);
		Start("select_level");
		// current_level is 2, so picking level 1 keeps the score at 50. That pick makes
		// current_level 1, so picking level 1 again resets the score to 0.
		Do("tap level1");
		Assert.Equal(50, PlayerPrefs.GetInt("score"));
		Start("select_level");
		Do("tap level1");
		Assert.Equal(0, PlayerPrefs.GetInt("score"));
	}

	[Fact]
	public void GameStart_ShowsLauncherPreviewsLevelAndScores()
	{
		PlayerPrefs.SetInt("score", 1234);
		PlayerPrefs.SetInt("best_score", 2000);
		PlayerPrefs.SetInt("current_level", 2);
		Start("game_play");
		Assert.Equal(0, Scale("launcher"));
		Assert.False(Get<cls_singleton_game>()._start_time);
		Do("wait 2.1");
		Assert.Equal(1, Scale("launcher"));
		Assert.True(Get<cls_singleton_game>()._start_time);
		Assert.Equal(1, Find("btn1").transform.childCount);
		Assert.Equal("item", Find("btn2").transform.GetChild(0).name);
		// Digits fill the slots from the left and unused slots have no sprite, so 1234 in six
		// slots reads "num1 num2 num3 num4 - -".
		Assert.Equal("num1 num2 num3 num4 - -", Sprites("Score"));
		Assert.Equal("num2 num0 num0 num0 - -", Sprites("Best_Score"));
		Assert.Equal("num2 -", Sprites("level"));
	}

	[Fact]
	public void AimAndFire_ShootsTheBtn2MarbleAndDrawsANewOne()
	{
		StartLevel(1);
		// Pressing enlarges the launcher to 1.1, and dragging to (340, 180) turns it to -45
		// degrees (checked to 3 decimal places).
		Do("send bg OnMouseDown");
		Assert.Equal(1.1f, Scale("launcher"));
		Do("drag bg 340 180");
		Assert.Equal(-45, Find("launcher").transform.rotation.eulerAngles.z, 3);
		marble next = Preview("btn1"), shot = Preview("btn2");
		// A single-entry _type_marbles makes the newly drawn marble predictable: it must be
		// yellow.
		Get<cls_singleton_game>()._type_marbles = new List<marble> { marble.yellow };
		Do("tap bg 340 180");
		GameObject fired = GameObject.FindWithTag("marble");
		Assert.Equal(shot, fired.GetComponent<cls_marble_ctrl>()._marble);
		Assert.Equal(Find("btn2").transform.position, fired.transform.position);
		Assert.Equal(1, Get<cls_gun_ctrl>()._count_marble_btn);
		Assert.Equal(next, Preview("btn2"));
		Assert.Equal(marble.yellow, Preview("btn1"));
		Assert.Equal(1, Scale("launcher"));
	}

	[Fact]
	public void AimAndFire_NearTheLauncherOrWithAMarbleOutNoShot()
	{
		StartLevel(1);
		// A tap near the launcher at (250, 90) neither aims nor fires.
		Do("drag bg 250 90", "tap bg 250 90");
		Assert.Equal(0, Find("launcher").transform.rotation.eulerAngles.z);
		Assert.Null(GameObject.FindWithTag("marble"));
		// While a marble is in flight, further taps and presses neither fire nor enlarge the
		// launcher, so the shot count stays 1 and the scale stays 1.
		Do("tap bg 340 180", "tap bg 100 300", "send bg OnMouseDown");
		Assert.Equal(1, Get<cls_gun_ctrl>()._count_marble_btn);
		Assert.Equal(1, Scale("launcher"));
	}

	[Fact]
	public void Swap_Btn1SwapsThePreviews()
	{
		StartLevel(1);
		marble first = Preview("btn1"), second = Preview("btn2");
		Do("tap btn1");
		Assert.Equal(second, Preview("btn1"));
		Assert.Equal(first, Preview("btn2"));
		Assert.Equal(1, Find("btn1").transform.childCount);
	}

	[Fact]
	public void MarbleOut_TheBoundDestroysItAndAllowsTheNextShot()
	{
		StartLevel(1);
		Do("tap bg 340 180");
		GameObject fired = GameObject.FindWithTag("marble");
		// When the bound collides with the fired marble, the marble is destroyed (Unity's bool
		// test turns false) and the flag that allows the next shot is set, so the count reaches 2.
		Do("hit bound " + fired.name);
		Assert.False(fired);
		Assert.True(Get<cls_singleton_game>().state_marble_btn_coll);
		Do("tap bg 340 180");
		Assert.Equal(2, Get<cls_gun_ctrl>()._count_marble_btn);
	}

	[Fact]
	public void PauseMenu_StopsTimeResumesRepliesAndLeaves()
	{
		StartLevel(1);
		// Pausing is ignored unless the game state is Start.
		Get<cls_singleton_game>()._State_Game = State_Game.InitMiss;
		Do("tap bt_pause");
		Assert.Null(Find("mnu_pause"));
		Get<cls_singleton_game>()._State_Game = State_Game.Start;
		Do("tap bt_pause");
		float time = Time.time;
		Do("wait 1");
		Assert.True(Find("mnu_pause"));
		// While paused, Time.time does not advance across the one-second wait.
		Assert.Equal(time, Time.time);
		Do("tap bt_resume", "wait 1");
		Assert.Null(Find("mnu_pause"));
		Assert.True(Time.time > time);
		Do("tap bt_pause", "tap bt_reply", "wait 2.1");
		Assert.Null(Find("mnu_pause"));
		Assert.True(Get<cls_singleton_game>()._start_time);
		// Leaving for the menu from pause restores timeScale to 1.
		Do("tap bt_pause", "tap bt_menu");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void LevelComplete_SavesProgressAndItsButtonsWork()
	{
		PlayerPrefs.SetInt("max_level_complete", 2);
		PlayerPrefs.SetInt("best_score", 100);
		PlayerPrefs.SetInt("score", 500);
		StartLevel(2);
		Get<cls_singleton_game>()._score = 900;
		// One shot on level 2 completes it. max_level_complete goes from 2 to 3, and best_score
		// takes 900 because 900 exceeds 100.
		Do("tap bg 340 180", "spawn nextlevel");
		Assert.Equal(6, PlayerPrefs.GetInt("max_level"));
		Assert.Equal(3, PlayerPrefs.GetInt("max_level_complete"));
		Assert.Equal(900, PlayerPrefs.GetInt("best_score"));
		Assert.Equal("star_on star_on star_on", Sprites("stars"));
		Do("tap bt_reply");
		// Replaying restores 500, the score saved when the level began, rather than the in-game
		// 900.
		Assert.Equal(500, PlayerPrefs.GetInt("score"));
		Assert.Equal("game_play", Application.loadedLevelName);
		Do("spawn nextlevel", "tap bt_next");
		Assert.Equal(3, PlayerPrefs.GetInt("current_level"));
		Assert.Equal(3, Get<cls_singleton_game>()._level);
		Do("spawn nextlevel", "tap bt_menu");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelComplete_NextAfterTheLastLevelGoesToTheMenu()
	{
		// After level 6, the last level according to max_level, next goes to the menu.
		StartLevel(6);
		Do("spawn nextlevel", "tap bt_next");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void Stars_BothBannersAtTheirEdges()
	{
		StartLevel(1);
		// Sets the shot count, spawns the banner and counts its lit stars. The frame after Destroy
		// removes the banner, so the next Find gets the new one.
		int Stars(string banner, int shots)
		{
			Get<cls_gun_ctrl>()._count_marble_btn = shots;
			Do("spawn " + banner);
			int lit = Sprites(banner).Split(' ').Count(s => s == "star_on");
			UnityEngine.Object.Destroy(Find(banner));
			Engine.Frame();
			return lit;
		}
		// nextlevel gives 3 stars up to 15 shots, 2 up to 25, then 1. gameover gives 3 up to 20, 2
		// up to 30, 1 up to 50, then 0.
		Assert.Equal(new[] { 3, 2, 2, 1 }, new[] { 15, 16, 25, 26 }.Select(n => Stars("nextlevel", n)));
		Assert.Equal(new[] { 3, 2, 2, 1, 1, 0 }, new[] { 20, 21, 30, 31, 50, 51 }.Select(n => Stars("gameover", n)));
	}

	[Fact]
	public void AndroidBridge_GoesThroughTheActivity()
	{
		Environment.SetEnvironmentVariable("PLAYER_NAME", "Ann");
		Environment.SetEnvironmentVariable("PLAYER_EMAIL", "ann@example.org");
		// The bridge calls print their messages, and the name and email getters return the
		// PLAYER_NAME and PLAYER_EMAIL environment variables.
		Assert.Contains("exit dialog", Output(cls_public.ExitGame));
		Assert.Contains("full-screen ad", Output(cls_public.ShowAdmodFull));
		Assert.Equal("Ann", cls_public.getName());
		Assert.Equal("ann@example.org", cls_public.getEmail());
	}

	[Fact]
	public void MapSizes()
	{
		// Maps 1 to 4 hold 80 items per path, and maps 5 to 7 hold 60.
		Assert.Equal(new[] { 80, 80, 80, 80, 60, 60, 60 }, Enumerable.Range(1, 7).Select(cls_map.total_item_in_path));
	}

	[Fact]
	public void Animations_RunAnimationPlaysOnEveryListener()
	{
		AnimationManager manager = null;
		Engine.Build(() =>
		{
			manager = new GameObject("manager").AddComponent<AnimationManager>();
			manager.AnimationListeners = new[] { "a", "b" }.Select(name =>
			{
				GameObject go = new GameObject(name);
				go.AddComponent<Animation>();
				return go.AddComponent<AnimationPlayer>();
			}).ToList();
		});
		// RunAnimation plays the state on each listener, and each prints one line.
		string output = Output(() => manager.RunAnimation(BallState.Fired));
		Assert.Contains("a plays Fired", output);
		Assert.Contains("b plays Fired", output);
	}

	[Fact]
	public void ShowText_DigitRules()
	{
		GameObject[] slots = null;
		Engine.Build(() => slots = new[] { "s0", "s1", "s2" }.Select(name =>
		{
			GameObject go = new GameObject(name);
			go.AddComponent<SpriteRenderer>();
			return go;
		}).ToArray());
		Sprite[] numbers = Enumerable.Range(0, 10).Select(i => new Sprite(i.ToString())).ToArray();
		string Shown(int value)
		{
			ShowText.SetScore(value, slots, numbers);
			return string.Join(" ", slots.Select(s => s.GetComponent<SpriteRenderer>().sprite?.name ?? "-"));
		}
		// Extra digits beyond the slot count are dropped, so 12345 shows "1 2 3". Missing digits
		// leave the trailing slots empty, so 7 shows "7 - -".
		Assert.Equal("4 0 6", Shown(406));
		Assert.Equal("1 2 3", Shown(12345));
		Assert.Equal("7 - -", Shown(7));
	}
}

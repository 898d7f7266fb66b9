/*
 * These xUnit tests drive the game as a player would: they feed text commands to Program.Command
 * and check the console output, PlayerPrefs, and the state of named scene objects. Run starts the
 * program with console output captured, and Then sends more commands to the same session. ToMode
 * and ToGamePlay build on Run by prefixing the commands that reach the Mode and GamePlay scenes.
 * Aim and Strike time a strike by polling the strength meter between 0.04-second waits. Saved
 * prefs and Store.paid are static, shared state, so the constructor resets them before each test.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs, run through the example's own scenes and commands as a player reaches them.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Names of the ten bricks, Brick0 to Brick9, whose animation frames show how many broke.
	/// </summary>
	static readonly string[] bricks = Enumerable.Range(0, 10).Select(i => "Brick" + i).ToArray();
	/// <summary>
	/// Run replaces this writer, and later Then calls keep writing into it, so tests can read
	/// output after any step.
	/// </summary>
	StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance per test, so this resets saved settings (musicNum, BackGround,
	/// Choose, KungfuState) and the store answer before every test; File.Delete does not throw when
	/// the file is absent.
	/// </summary>
	public GameTests()
	{
		File.Delete("PlayerPrefs.txt");
		Store.paid = false;
	}

	StringWriter Run(params string[] commands)
	{
		// A fresh writer per Run means assertions see only this session's text, even when one test
		// calls Run several times.
		output = new StringWriter();
		System.Console.SetOut(output);
		Program.Start();
		Then(commands);
		return output;
	}

	void Then(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	/// <summary>
	/// The 4.5-second wait outlasts the logo intro, whose last sound is at 4.0 s, so PlayButton is
	/// clickable; 0.1 s lets Mode load.
	/// </summary>
	StringWriter ToMode(params string[] commands) => Run(new[] { "wait 4.5", "click PlayButton", "wait 0.1" }.Concat(commands).ToArray());

	/// <summary>
	/// Any value other than 1 pages left, which selects choice 0. For example, (1, 1) sends Right,
	/// Determine, Right, Determine, then waits 0.5 s for GamePlay.
	/// </summary>
	StringWriter ToGamePlay(int background, int choose, params string[] commands) => ToMode(new[] { "send ModeCtrl " + (background == 1 ? "RightPageButton" : "LeftPageButton"), "send ModeCtrl DetermineButton", "send ModeCtrl " + (choose == 1 ? "RightPageButton" : "LeftPageButton"), "send ModeCtrl DetermineButton", "wait 0.5" }.Concat(commands).ToArray());

	/// <summary>
	/// Waits while the meter swings up until its next value gives a strike of n.
	/// </summary>
	void Aim(int n)
	{
		// Extrapolates linearly: the next value is estimated as 2·current − last. For example,
		// last 8.9 and current 9.2 predict 9.5, which lies inside the window (9.2, 9.8) for n =
		// 10, so the loop stops while the meter is rising.
		Strength meter = Get<Strength>("Triangle");
		float last;
		// Caps the loop at 90 steps (about 3.6 s) so an unreachable n cannot hang the test.
		int frames = 0;
		do
		{
			last = meter.strength;
			Then("wait 0.04");
		}
		while (!(meter.strength > last && 2 * meter.strength - last > n - 0.8f && 2 * meter.strength - last < n - 0.2f) && ++frames < 90);
	}

	void Strike(int n)
	{
		// StateButton starts the meter, Aim waits for the right moment, and tilt locks it. The
		// 3-second wait covers the swing (about 2 s) and the score update (about 2.8 s).
		Then("click StateButton");
		Aim(n);
		Then("tilt", "wait 3");
	}

	static GameObject Named(string name) => Program.Named(name);

	static T Get<T>(string name) where T : Component => Named(name).GetComponent<T>();

	static float X(string name) => Named(name).transform.position.x;

	static string[] Texts(params string[] names) => names.Select(n => Get<SpriteText>(n).Text).ToArray();

	static string[] Anims(params string[] names) => names.Select(n => Get<PackedSprite>(n).anim).ToArray();

	static bool[] Shown(params string[] names) => names.Select(n => Named(n).active).ToArray();

	[Fact]
	public void IntroPlaysTheMovieThenLoadsTheLogo()
	{
		// With no commands, the full output must match exactly: the movie scene, then the logo
		// scene.
		Assert.Equal("scene loaded: Movie\nmovie played\nscene loaded: Logo\n", Run().ToString());
		Assert.Equal("Logo", Application.loadedLevelName);
	}

	[Fact]
	public void LogoIntroFadesInAndPlaysItsSoundsInOrder()
	{
		// One frame runs first so the logo exists before timing starts at alpha 0.
		Run("wait 0.04");
		float start = Time.time;
		Assert.Equal(0, Get<MeshRenderer>("Logo").material.color.a);
		var heard = new List<(float time, string what)>();
		while (Time.time - start < 4.1f)
		{
			// Each step records only the output lines added since it began, timestamped relative
			// to start. The animation counts once, when it switches from not playing to playing.
			int before = output.ToString().Length;
			bool animating = Get<Animation>("LogoAnimation").isPlaying;
			Then("wait 0.04");
			heard.AddRange(output.ToString().Substring(before).Split('\n').Where(l => l != "").Select(l => (Time.time - start, l)));
			if (!animating && Get<Animation>("LogoAnimation").isPlaying)
				heard.Add((Time.time - start, "animation"));
		}
		string[] expected = { "sound: DoorSound plays Door", "animation", "sound: FXSound plays Play", "sound: WordSound plays Word", "sound: FXSound plays PlayButton", "sound: BGSound plays BGMusic" };
		float[] times = { 1.7f, 2.0f, 2.6f, 3.0f, 3.5f, 4.0f };
		Assert.Equal(expected, heard.Select(h => h.what));
		// Each event must land within one 0.04-second step after its expected time.
		for (int i = 0; i < times.Length; i++)
			Assert.InRange(heard[i].time, times[i], times[i] + 0.04f);
		Assert.Equal(1, Get<MeshRenderer>("Logo").material.color.a);
		Assert.Equal(new Vector3(-11, 21, 85), Named("More").transform.position);
		// A changed alpha 0.2 s later shows PlayButton keeps fading after the intro.
		float alpha = Get<PackedSprite>("PlayButton").color.a;
		Then("wait 0.2");
		Assert.NotEqual(alpha, Get<PackedSprite>("PlayButton").color.a);
	}

	[Fact]
	public void LogoButtonsPlayOrQuit()
	{
		Run("wait 4.5", "click More");
		Assert.True(Engine.quit);
		Run("escape");
		Assert.True(Engine.quit);
		// The third session must end with the button sound then the Mode load, and must not quit.
		Assert.EndsWith("sound: FXSound plays Button\nscene loaded: Mode\n", Run("wait 4.5", "click PlayButton").ToString());
		Assert.False(Engine.quit);
	}

	[Fact]
	public void BackgroundMusicIsKeptThroughTheNextScene()
	{
		ToMode("wait 1");
		Assert.Equal("Mode", Application.loadedLevelName);
		// Exactly one BGSound exists after the load, and it is still playing.
		Assert.True(Assert.Single(Engine.objects, o => o.name == "BGSound").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void SavedMusicSettingMutesEveryScene()
	{
		// Saved before Start, so the first scene reads it. The volume is reset to 1 between scenes
		// to prove each scene mutes again.
		PlayerPrefs.SetInt("musicNum", 1);
		Run("wait 0.1");
		Assert.Equal(0, AudioListener.volume);
		AudioListener.volume = 1;
		Then("wait 4.5", "click PlayButton", "wait 0.1");
		Assert.Equal(0, AudioListener.volume);
		AudioListener.volume = 1;
		// Two confirms without paging pick background 0 and character 0, then load GamePlay.
		Then("send ModeCtrl DetermineButton", "send ModeCtrl DetermineButton", "wait 0.5");
		string[] icons = { "MusicFalse", "MusicTrue", "MusicIcon" };
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(new[] { true, false, false }, Shown(icons));
		Then("click MusicFalse");
		Assert.Equal((1f, 0), (AudioListener.volume, PlayerPrefs.GetInt("musicNum")));
		Assert.Equal(new[] { false, true, true }, Shown(icons));
		Then("click MusicTrue");
		Assert.Equal((0f, 1), (AudioListener.volume, PlayerPrefs.GetInt("musicNum")));
		Assert.Equal(new[] { true, false, false }, Shown(icons));
		// A new session reads the musicNum 1 that the MusicTrue click saved.
		Run("wait 0.1");
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void ModePagesBackgroundsThenConfirmsToTheCharacterPageAndBack()
	{
		string[] pages = { "SceneChoose", "Background0", "Background1", "CharacterChoose", "Player0", "Player1", "BackButton" };
		ToMode("send ModeCtrl RightPageButton", "wait 0.3");
		// Paging slides both pages 40 units.
		Assert.Equal((-40f, 0f), (X("Background0"), X("Background1")));
		Then("send ModeCtrl LeftPageButton", "wait 0.3");
		Assert.Equal((0f, 40f), (X("Background0"), X("Background1")));
		Then("send ModeCtrl DetermineButton");
		// Confirming hides the scene page and shows the character page with its back button.
		Assert.Equal(new[] { false, false, false, true, true, true, true }, Shown(pages));
		Then("send ModeCtrl BackChooseScene");
		Assert.Equal(new[] { true, true, true, false, false, false, false }, Shown(pages));
		Assert.Equal("Mode", Application.loadedLevelName);
	}

	[Fact]
	public void ModePagesCharactersThenSavesTheChoicesAndLoadsGamePlay()
	{
		ToMode("send ModeCtrl RightPageButton", "send ModeCtrl DetermineButton", "send ModeCtrl RightPageButton", "wait 0.3");
		Assert.Equal((-40f, 0f), (X("Player0"), X("Player1")));
		Then("send ModeCtrl LeftPageButton", "wait 0.3");
		Assert.Equal((0f, 40f), (X("Player0"), X("Player1")));
		Then("send ModeCtrl RightPageButton", "send ModeCtrl DetermineButton", "wait 0.04");
		// Both choices were paged right, so both saved values are 1.
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("BackGround"), PlayerPrefs.GetInt("Choose")));
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void RabbitIsBoughtOnlyWhenTheStoreAnswersPaid()
	{
		// The confirm opens the character page, and 0.3 s lets the page slide finish. BuyButton
		// shows only on character 1.
		ToMode("send ModeCtrl DetermineButton", "wait 0.3");
		Assert.False(Named("BuyButton").active);
		Then("send ModeCtrl RightPageButton", "wait 0.3");
		Assert.True(Named("BuyButton").active);
		Then("send ModeCtrl LeftPageButton");
		Assert.False(Named("BuyButton").active);
		Then("send ModeCtrl RightPageButton", "wait 0.3", "send ModeCtrl BuyBunney");
		// Unpaid, the purchase prints this text and leaves the button, lock and saved state
		// unchanged.
		Assert.Contains("nima==nima", output.ToString());
		Assert.Equal(new[] { true, true }, Shown("BuyButton", "Lock"));
		Assert.Equal(0, PlayerPrefs.GetInt("KungfuState"));
		Store.paid = true;
		Then("send ModeCtrl BuyBunney");
		Assert.Equal(new[] { false, false }, Shown("BuyButton", "Lock"));
		Assert.Equal(44, PlayerPrefs.GetInt("KungfuState"));
		// After a paid purchase, revisiting the page keeps the button hidden.
		Then("send ModeCtrl LeftPageButton", "send ModeCtrl RightPageButton", "wait 0.3");
		Assert.False(Named("BuyButton").active);
	}

	[Fact]
	public void EscapeInModeLoadsTheLogo()
	{
		ToMode("escape");
		Assert.Equal("Logo", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(0, 0, "Scene(Clone)", "Player", "Shadow")]
	[InlineData(1, 1, "BackGround1(Clone)", "Rabbit", "RabbitShadow")]
	public void GamePlaySetsUpTheChosenBackgroundAndCharacter(int background, int choose, string scene, string character, string shadow)
	{
		ToGamePlay(background, choose);
		// Exactly one cloned background exists, placed at z 100.
		Assert.Equal(100, Assert.Single(Engine.objects, o => o.name.EndsWith("(Clone)")).transform.position.z);
		Assert.Equal(scene, Engine.objects.Single(o => o.name.EndsWith("(Clone)")).name);
		Assert.Equal(new[] { true, false, false, false }, Shown(character + "Idle", character + "Hit", character + "Win", character + "Failure"));
		Assert.Equal(0, X(shadow));
		Assert.Equal(0, Named("Help").transform.position.y);
		// A new game starts at level 1 with a mission of 10 and nothing scored.
		Assert.Equal(new[] { "1", "0", "0", "10", "0" }, Texts("Level", "Score", "Total", "Mission", "Smash0"));
	}

	[Fact]
	public void ClickingHelpSlidesItAway()
	{
		ToGamePlay(0, 0, "click Help", "wait 0.4");
		Assert.Equal(-80, Named("Help").transform.position.y);
	}

	[Fact]
	public void AStrikeLocksTheMeterThenSwingsBreaksBricksAndScores()
	{
		ToGamePlay(0, 0);
		// Pressing directly over StateButton's screen point shows its click frame. Releasing
		// restores the default frame.
		Input.mousePosition = Camera.main.WorldToScreenPoint(Named("StateButton").transform.position);
		Input.mouseButtons[0] = true;
		Then("wait 0.04");
		Assert.Equal("click", Get<PackedSprite>("StateButton").anim);
		Assert.All(Anims(bricks), a => Assert.Equal("0", a));
		Input.mouseButtons[0] = false;
		Then("wait 0.04");
		Assert.Equal("default", Get<PackedSprite>("StateButton").anim);
		Aim(10);
		Then("tilt");
		Strength meter = Get<Strength>("Triangle");
		float locked = meter.strength;
		// At 1.95 s the meter is still frozen and the character idle. By 2.05 s it has swung and
		// the swing sound has played.
		Then("wait 1.95");
		Assert.Equal((locked, true, false), (meter.strength, Named("PlayerIdle").active, Named("PlayerHit").active));
		Then("wait 0.1");
		Assert.Equal((false, true), (Named("PlayerIdle").active, Named("PlayerHit").active));
		Assert.EndsWith("sound: PLAYSound plays Swing\n", output.ToString());
		Assert.Equal("0", Get<PackedSprite>("Shadow/Cmmence").anim);
		Then("wait 0.3");
		Assert.Equal(1, Named("Stars").transform.localScale.x);
		Then("wait 0.2");
		Assert.Equal((10, 1f), (meter.strengthNum, Named("Blast").transform.localScale.x));
		Assert.All(Anims(bricks), a => Assert.Contains(a, new[] { "1", "2", "3" }));
		Then("wait 0.3");
		// A strike of 10 scores 1000, sets the total to 10 and fills the first smash slot.
		Assert.Equal(new[] { "1000", "10", "10" }, Texts("Score", "Total", "Smash0"));
		Assert.Equal((true, false), (Named("PlayerIdle").active, Named("PlayerHit").active));
		Strike(4);
		// A strike of 4 adds 400, making the total 14, and only the first four of the first six
		// bricks show breaks.
		Assert.Equal(new[] { "1400", "14", "4" }, Texts("Score", "Total", "Smash1"));
		Assert.Equal(new[] { "1", "1", "1", "1", "0", "0" }, Anims(bricks).Take(6).Select(a => a == "0" ? "0" : "1"));
	}

	[Fact]
	public void FiveStrikesReachingTheMissionWinTheLevelAndLevelNineWrapsToOne()
	{
		ToGamePlay(0, 0);
		// Five strikes of 2 total 10, meeting the level-1 mission of 10.
		for (int i = 0; i < 5; i++)
			Strike(2);
		Assert.Equal((true, "0"), (Named("PlayerWin").active, Get<PackedSprite>("Shadow/Win").anim));
		Then("wait 3");
		Assert.Equal(new[] { "2", "15", "0", "0" }, Texts("Level", "Mission", "Smash0", "Smash4"));
		Assert.Equal(new[] { true, false }, Shown("PlayerIdle", "PlayerWin"));
		// Forty strikes of 10, with a 3-second wait after each fifth, win eight levels (2 through
		// 9), so play wraps to level 1 with the score cleared.
		for (int i = 0; i < 40; i++)
		{
			Strike(10);
			if (i % 5 == 4)
				Then("wait 3");
		}
		Assert.Equal(new[] { "1", "0", "10" }, Texts("Level", "Score", "Mission"));
	}

	[Fact]
	public void FiveStrikesShortOfTheMissionFailBackToMode()
	{
		ToGamePlay(0, 0);
		// A strike of 1 leaves Stars at scale 0. The four strikes that follow bring the total to
		// 9, one short of 10, so the level fails.
		Strike(1);
		Assert.Equal(0, Named("Stars").transform.localScale.x);
		for (int i = 0; i < 4; i++)
			Strike(2);
		Assert.Equal((true, "0"), (Named("PlayerFailure").active, Get<PackedSprite>("Shadow/Failure").anim));
		// The failure holds GamePlay for about 2 seconds before Mode loads.
		Then("wait 1.9");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Then("wait 0.2");
		Assert.Equal("Mode", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeInGamePlayLoadsMode()
	{
		// Escape during play loads Mode.
		ToGamePlay(0, 0, "escape");
		Assert.Equal("Mode", Application.loadedLevelName);
	}
}

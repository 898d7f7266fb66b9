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
	StringWriter output = new StringWriter();

	public GameTests()
	{
		File.Delete("PlayerPrefs.txt");
		Store.paid = false;
	}

	StringWriter Run(params string[] commands)
	{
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

	StringWriter ToMode(params string[] commands) => Run(new[] { "wait 4.5", "click PlayButton", "wait 0.1" }.Concat(commands).ToArray());

	static GameObject Named(string name) => Engine.objects.First(o => o.name == name);
	static T Get<T>(string name) where T : Component => Named(name).GetComponent<T>();

	[Fact]
	public void IntroPlaysTheMovieThenLoadsTheLogo()
	{
		Assert.Equal("scene loaded: Movie\nmovie played\nscene loaded: Logo\n", Run().ToString());
		Assert.Equal("Logo", Application.loadedLevelName);
	}

	[Fact]
	public void LogoIntroFadesInAndPlaysItsSoundsInOrder()
	{
		Run("wait 0.04");
		float start = Time.time;
		Assert.Equal(0, Get<MeshRenderer>("Logo").material.color.a);
		var heard = new List<(float time, string what)>();
		while (Time.time - start < 4.1f)
		{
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
		for (int i = 0; i < times.Length; i++)
			Assert.InRange(heard[i].time, times[i], times[i] + 0.04f);
		Assert.Equal(1, Get<MeshRenderer>("Logo").material.color.a);
		Assert.Equal(new Vector3(-11, 21, 85), Named("More").transform.position);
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
		Assert.EndsWith("sound: FXSound plays Button\nscene loaded: Mode\n", Run("wait 4.5", "click PlayButton").ToString());
		Assert.False(Engine.quit);
	}

	[Fact]
	public void BackgroundMusicIsKeptThroughTheNextScene()
	{
		Run("wait 4.5", "click PlayButton", "wait 1");
		Assert.Equal("Mode", Application.loadedLevelName);
		Assert.True(Assert.Single(Engine.objects, o => o.name == "BGSound").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void SavedMusicSettingMutesEveryScene()
	{
		PlayerPrefs.SetInt("musicNum", 1);
		Run("wait 0.1");
		Assert.Equal(0, AudioListener.volume);
		AudioListener.volume = 1;
		Then("wait 4.5", "click PlayButton", "wait 0.1");
		Assert.Equal(0, AudioListener.volume);
	}

	static float X(string name) => Named(name).transform.position.x;

	static bool[] Shown(params string[] names) => names.Select(n => Named(n).active).ToArray();

	[Fact]
	public void ModePagesBackgroundsThenConfirmsToTheCharacterPageAndBack()
	{
		string[] pages = { "SceneChoose", "Background0", "Background1", "CharacterChoose", "Player0", "Player1", "BackButton" };
		ToMode("send ModeCtrl RightPageButton", "wait 0.3");
		Assert.Equal((-40f, 0f), (X("Background0"), X("Background1")));
		Then("send ModeCtrl LeftPageButton", "wait 0.3");
		Assert.Equal((0f, 40f), (X("Background0"), X("Background1")));
		Then("send ModeCtrl DetermineButton");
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
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("BackGround"), PlayerPrefs.GetInt("Choose")));
		Assert.Equal("GamePlay", Application.loadedLevelName);
	}

	[Fact]
	public void RabbitIsBoughtOnlyWhenTheStoreAnswersPaid()
	{
		ToMode("send ModeCtrl DetermineButton", "wait 0.3");
		Assert.False(Named("BuyButton").active);
		Then("send ModeCtrl RightPageButton", "wait 0.3");
		Assert.True(Named("BuyButton").active);
		Then("send ModeCtrl LeftPageButton");
		Assert.False(Named("BuyButton").active);
		Then("send ModeCtrl RightPageButton", "wait 0.3", "send ModeCtrl BuyBunney");
		Assert.Contains("nima==nima", output.ToString());
		Assert.Equal(new[] { true, true }, Shown("BuyButton", "Lock"));
		Assert.Equal(0, PlayerPrefs.GetInt("KungfuState"));
		Store.paid = true;
		Then("send ModeCtrl BuyBunney");
		Assert.Equal(new[] { false, false }, Shown("BuyButton", "Lock"));
		Assert.Equal(44, PlayerPrefs.GetInt("KungfuState"));
		Then("send ModeCtrl LeftPageButton", "send ModeCtrl RightPageButton", "wait 0.3");
		Assert.False(Named("BuyButton").active);
	}

	[Fact]
	public void EscapeInModeLoadsTheLogo()
	{
		ToMode("escape");
		Assert.Equal("Logo", Application.loadedLevelName);
	}
}

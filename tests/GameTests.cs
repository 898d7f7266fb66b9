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
	}
}

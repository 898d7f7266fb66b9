// The host's part and the program's start: registers the scenes in build order, starts at index 0
// as the player does, then runs the typed commands, one a line, until the input ends or the game
// quits.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	const float frame = 1 / 30f;

	public static void Main()
	{
		Start();
		string line;
		// The loop stops once the game sets quit, even with input left over, or when standard
		// input ends.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start()
	{
		Engine.Start(("Movie", Scenes.Movie), ("Logo", Scenes.Logo), ("Mode", Scenes.Mode), ("GamePlay", Scenes.GamePlay));
		// One frame runs after the load, so the first scene's Start and Update have run before any
		// command.
		Engine.Frame(frame);
	}

	public static void Command(string line)
	{
		// Repeated spaces give no empty words, and a blank line has no first word, so it prints
		// the help.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case "wait":
				// The frame count is the seconds divided by 1/30, rounded: "wait 1" runs 30 frames
				// and "wait 0.01" runs none. It stops early once the game quits.
				for (int i = (int)Math.Round(float.Parse(words[1]) / frame); i > 0 && !Engine.quit; i--)
					Engine.Frame(frame);
				break;
			case "click":
				GameObject target = Named(words[1]);
				// This aims at the centre of the target's box collider, so a ray from the main
				// camera through that pixel meets the box.
				Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position + target.GetComponent<BoxCollider>().center);
				// The button is held for one frame and released for one, so the first frame sees a
				// button-down and the second a button-up.
				Input.mouseButtons[0] = true;
				Engine.Frame(frame);
				Input.mouseButtons[0] = false;
				Engine.Frame(frame);
				break;
			case "escape":
				Input.keys.Add(KeyCode.Escape);
				Engine.Frame(frame);
				Input.keys.Clear();
				break;
			case "tilt":
				Input.acceleration = Vector3.up;
				Engine.Frame(frame);
				Input.acceleration = Vector3.zero;
				break;
			case "send":
				// The method runs at once on the object's components, outside any frame.
				Named(words[1]).SendMessage(words[2]);
				break;
			case "show":
				Console.WriteLine(words.Length == 1 ? Application.loadedLevelName + ", volume " + AudioListener.volume : Describe(Named(words[1])));
				break;
			default:
				Console.WriteLine("commands: wait SECONDS, click NAME, escape, tilt, send OBJECT METHOD, show [NAME]");
				break;
		}
	}

	// Inactive objects too, so that show can tell them.
	public static GameObject Named(string name) => GameObject.Find(name) ?? Engine.objects.First(o => o.name == name);

	static string Describe(GameObject o)
	{
		PackedSprite sprite = o.GetComponent<PackedSprite>();
		SpriteText text = o.GetComponent<SpriteText>();
		MeshRenderer renderer = o.GetComponent<MeshRenderer>();
		return o.name + ": active " + o.active + ", position " + o.transform.position + ", scale " + o.transform.localScale
			+ (sprite != null ? ", animation " + sprite.anim + ", colour " + sprite.color : "")
			+ (renderer != null ? ", colour " + renderer.material.color : "")
			+ (text != null ? ", text " + text.Text : "");
	}
}

// The host's scenes, built in code with the objects, names, tags and field values that the scripts
// look up or use; the art is blank placeholders. The camera at the origin looks along z and shows
// x from -48 to 48 and y from -32 to 32.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 50, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.transform.parent = parent?.transform;
		return o;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component => Obj(name, 0, 0, 50, parent).AddComponent<T>();

	static GameObject Button(string name, string tag, float x, float y, float z = 50)
	{
		GameObject o = Obj(name, x, y, z);
		o.tag = tag;
		o.AddComponent<BoxCollider>().size = new Vector3(8, 8, 1);
		return o;
	}

	static void MainCamera()
	{
		GameObject o = Obj("Main Camera", 0, 0, 0);
		o.tag = "MainCamera";
		Camera camera = o.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 32;
	}

	public static void Movie()
	{
		MainCamera();
		Add<MovieCtrl>("MovieCtrl");
	}

	public static void Logo()
	{
		MainCamera();
		AudioSource music = Add<AudioSource>("BGSound");
		music.clip = new AudioClip("BGMusic");
		music.gameObject.AddComponent<BGSound>();
		Loading loading = Add<Loading>("Loading");
		loading.Object = Obj("Logo", 0, 10);
		loading.Object.AddComponent<MeshRenderer>();
		loading.anim = Add<Animation>("LogoAnimation");
		loading.playButton = Button("PlayButton", "playButton", 0, -12).AddComponent<PackedSprite>();
		// Out of view until the intro ends.
		loading.more = Button("More", "more", -11, 60, 85).transform;
		loading.DoorSound = Add<AudioSource>("DoorSound");
		loading.WordSound = Add<AudioSource>("WordSound");
		loading.FXSound = Add<AudioSource>("FXSound");
		loading.BGSound = music;
		loading.doorClip = new AudioClip("Door");
		loading.playClip = new AudioClip("Play");
		loading.playButtonClip = new AudioClip("PlayButton");
		loading.wordClip = new AudioClip("Word");
		loading.buttonClip = new AudioClip("Button");
	}

	public static void Mode()
	{
		MainCamera();
		ModeCtrl mode = Add<ModeCtrl>("ModeCtrl");
		mode.sceneChoose = Obj("SceneChoose");
		mode.characterChoose = Obj("CharacterChoose");
		mode.characterChoose.active = false;
		mode.buyButton = Obj("BuyButton");
		mode.buyButton.active = false;
		mode.backBtn = Obj("BackButton");
		mode.FXSound = Add<AudioSource>("FXSound");
		mode.buttonClip = new AudioClip("Button");
		// Two pages of each kind, 40 units apart; the character pages show after the confirm.
		mode.mode = new[] { Obj("Background0"), Obj("Background1", 40) };
		mode.player = new[] { Obj("Player0"), Obj("Player1", 40), Obj("Player2"), Obj("Player3"), Obj("Lock", 40) };
		mode.player[0].active = mode.player[1].active = false;
	}

	public static void GamePlay()
	{
		MainCamera();
		// The two backgrounds GameCtrl instantiates: blank placeholders, kept out of play.
		foreach (string background in new[] { "Scene", "BackGround1" })
		{
			GameObject prefab = Obj(background);
			prefab.active = false;
			Resources.assets[background] = prefab;
		}
		// Strength updates before GameCtrl, which reads the strength it works out in the same frame.
		Add<Strength>("Triangle").characterModifier = new[] { 1, 2 };
		ButtonEvent buttons = Add<ButtonEvent>("ButtonEventScript");
		// music[0] turns the sound on and shows while muted; music[1] mutes, music[2] is its icon.
		buttons.music = new[] { Button("MusicFalse", "musicFalse", 40, 25), Button("MusicTrue", "musicTrue", 40, 25), Obj("MusicIcon", 40, 25) };
		buttons.FXSound = Add<AudioSource>("FXSound");
		buttons.PLAYSound = Add<AudioSource>("PLAYSound");
		buttons.buttonClip = new AudioClip("Button");
		buttons.smashClip = new AudioClip("Smash");
		buttons.playClip = new AudioClip("Swing");
		Button("StateButton", "start", 35, -20).AddComponent<PackedSprite>();
		GameCtrl game = Add<GameCtrl>("GameCtrlScript");
		string[] poses = { "Idle", "Hit", "Win", "Failure" };
		game.player = poses.Select(p => Obj("Player" + p)).ToArray();
		game.rabbit = poses.Select(p => Obj("Rabbit" + p)).ToArray();
		// Each character's shadow group waits out of view until it is chosen.
		game.shadow = Obj("Shadow", -60);
		game.rabbitShadow = Obj("RabbitShadow", 60);
		foreach (GameObject shadow in new[] { game.shadow, game.rabbitShadow })
		{
			foreach (string sprite in new[] { "Cmmence", "Win", "Failure" })
				Add<PackedSprite>(sprite, shadow);
		}
		GameObject board = Obj("Board");
		game.brick = Enumerable.Range(0, 10).Select(i => Add<PackedSprite>("Brick" + i, board).gameObject).ToArray();
		game.stars = Obj("Stars");
		game.blast = Obj("Blast");
		game.stars.transform.localScale = game.blast.transform.localScale = Vector3.zero;
		game.help = Button("Help", "help", 0, 80, 20);
		game.leve = Add<SpriteText>("Level");
		game.score = Add<SpriteText>("Score");
		game.total = Add<SpriteText>("Total");
		game.mission = Add<SpriteText>("Mission");
		game.smashBrick = Enumerable.Range(0, 5).Select(i => Add<SpriteText>("Smash" + i)).ToArray();
	}
}

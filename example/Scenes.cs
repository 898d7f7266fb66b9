// The host's scenes, built in code with the objects, names, tags and field values that the scripts
// look up or use; the art is blank placeholders. The camera at the origin looks along z and shows
// x from -48 to 48 and y from -32 to 32.
using UnityEngine;

public static class Scenes
{
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 50)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static T Add<T>(string name) where T : Component => Obj(name).AddComponent<T>();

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
	}
}

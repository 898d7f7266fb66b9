/*
 * Drives the title screen: it fades in Object, applies the saved mute setting, and uses Invoke to
 * play a timed series of sounds and an animation before the play button starts pulsing and
 * background music begins. Clicks are raycast and matched by collider tag to start the game or
 * quit.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	public GameObject Object;
	public Animation anim;
	public PackedSprite playButton;
	
	private bool playEffect;//开始游戏效果
	
	public AudioSource DoorSound;
	public AudioSource WordSound;
	public AudioSource FXSound;
	public AudioClip doorClip;
	public AudioClip playClip;
	public AudioClip playButtonClip;
	public AudioClip wordClip;
	public AudioClip buttonClip;
	
	//射线检测
	public Ray raycastPos;
	public RaycastHit hit;
	private int raycastLength;
	
	public AudioSource BGSound;
	
	public Transform more;
	
	private Color color;

	// Use this for initialization
	void Start ()
	{
	 	//初始化
		color.b = 0.5f;
		// color starts as all zeros; grey RGB with alpha 0 keeps the play button hidden until
		// PlayButtonEffect turns on the pulse.
		color.g = 0.5f;
		color.r = 0.5f;
		
		iTween.FadeTo(Object, iTween.Hash("alpha",0,"time",0));
		iTween.FadeTo(Object, iTween.Hash("alpha",1,"delay",0.5f,"time",2));

		playEffect = false;
		raycastLength = 200;
		
		
		// A missing or 0 musicNum means sound on; any other value mutes all audio.
		if(PlayerPrefs.GetInt("musicNum",0)== 0)
		{
			AudioListener.volume = 1;
		}
		else
		{
			AudioListener.volume = 0;
		}
		
		
		// The cues fire in delay order; PlayClip and PlayButtonClip share FXSound, so each one
		// swaps in its own clip and restarts the source.
		Invoke("DoorClip",1.7f);
		Invoke("AnimationTime",2.0f);
		Invoke("PlayClip",2.6f);
		Invoke("WordClip",3.0f);
		Invoke("PlayButtonClip",3.5f);
		Invoke("PlayButtonEffect",4.0f);
		
		color.a = 0;
		playButton.SetColor(color);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(playEffect == true)
		{
			// PingPong at 1.5x speed takes alpha from 0 to 1 and back about every 1.33 seconds.
			color.a = Mathf.Lerp(0,1, Mathf.PingPong(Time.time*1.5f, 1));
			playButton.SetColor(color);
		}
		
		
		if(Input.GetButtonDown("Fire1"))
		{
			RaycastEvent();
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	//开启动画
	void AnimationTime(){
		anim.Play();
	}
	
	//射线检测方法
	void RaycastEvent()
	{	
		raycastPos = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(raycastPos,out hit,raycastLength)&& hit.collider.tag == "playButton")
		{
			ButtonClip();
			Application.LoadLevel("Mode");
		}
		
		if(Physics.Raycast(raycastPos,out hit,raycastLength)&& hit.collider.tag == "more")
		{
			ButtonClip();
			QuitGame();
		}
	}
	
	
	//退出程序
	void QuitGame()
	{
		Application.Quit();
	}
	
	//开始游戏闪动
	void PlayButtonEffect()
	{
		playEffect = true;
		BGSound.Play();
		more.position = new Vector3(-11,21,85);
	}
	
	//播放门音效
	void DoorClip()
	{
		DoorSound.clip = doorClip;
		DoorSound.Play();
	}
	
	
	//播放"Play"音效
	void PlayClip()
	{
		FXSound.clip = playClip;
		FXSound.Play();
	}
	
	
	//播放"Play按钮"音效
	void PlayButtonClip()
	{
		FXSound.clip = playButtonClip;
		FXSound.Play();
	}
	
	//播放"WORD商标"音效
	void WordClip()
	{
		WordSound.clip = wordClip;
		WordSound.Play();
	}
	
	
	//播放"按钮"音效
	void ButtonClip()
	{
		FXSound.clip = buttonClip;
		FXSound.Play();
	}


}

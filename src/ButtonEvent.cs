/*
 * Handles clicks on scene buttons. While buttonCtrl is true, each Fire1 press casts a ray from the
 * mouse position up to 200 units and acts on the tag of the collider it hits. Start restores the
 * sound state from the saved musicNum preference, and the two music buttons write that preference,
 * so the mute choice is kept between sessions. Sound effects play through FXSound and PLAYSound,
 * whose clip is swapped just before each Play.
 */
using UnityEngine;

public class ButtonEvent : MonoBehaviour
{ 	
	GameCtrl gameCtrl;
	public GameObject[] music;
	public Ray raycastPos;
	public RaycastHit hit;
	int raycastLength;
	AudioSource BGSound;
	public AudioSource FXSound;
	public AudioSource PLAYSound;
	public AudioClip buttonClip;
	public AudioClip smashClip;
	public AudioClip playClip;	
	PackedSprite startPlay;
	Strength strength;
	public bool buttonCtrl;
	
	void Start()
	{
		buttonCtrl=true;
		raycastLength = 200;
		BGSound = GameObject.Find("BGSound").GetComponent<AudioSource>();
	 	startPlay = GameObject.Find("StateButton").GetComponent<PackedSprite>();
		strength=GameObject.Find("Triangle").GetComponent<Strength>();
		gameCtrl = GameObject.Find("GameCtrlScript").GetComponent<GameCtrl>();
		// A musicNum of 0 means sound on: volume 1 with music[1] and music[2] shown. Any other
		// value mutes the listener and shows only music[0].
		if(PlayerPrefs.GetInt("musicNum",0) == 0)
		{
			music[0].active=false;
			music[1].active=true;
			music[2].active=true;
			AudioListener.volume=1;			
		}
		else
		{
			 
			music[0].active=true;
			music[1].active=false;
			music[2].active=false;
			AudioListener.volume=0;
		}
		
	}
	
	void Update()
	{
		if(buttonCtrl)
		{
			if(Input.GetButtonDown("Fire1"))
			{
				RaycastEvent();	
			}
			// Releasing Fire1 returns the start sprite to its default animation even when the
			// press hit something else.
			if(Input.GetButtonUp("Fire1"))
			{
				startPlay.PlayAnim("default");	
			}
		}
	}

	void RaycastEvent()
	{

		raycastPos = Camera.main.ScreenPointToRay (Input.mousePosition);
		if(Physics.Raycast(raycastPos,out hit,raycastLength))
		{	
			if(hit.collider.tag == "start")
			{
				ButtonClip();
				startPlay.PlayAnim("click");
				strength.strengthBool=true;
				// gameCtrl.brick must hold at least ten entries, and each one is reset to
				// animation "0".
				for (int i = 0; i < 10;i ++)
				{
					PackedSprite packed = gameCtrl.brick[i].GetComponent<PackedSprite>();
					packed.PlayAnim("0");
				}
			}
			
			if(hit.collider.tag == "musicFalse")
			{
				ButtonClip();
				PlayerPrefs.SetInt("musicNum",0);
				music[0].active=false;
				music[1].active=true;
				music[2].active=true;
				AudioListener.volume=1;
			}
			
			if(hit.collider.tag == "musicTrue")
			{
				ButtonClip();
				PlayerPrefs.SetInt("musicNum",1);
				music[0].active=true;
				music[1].active=false;
				music[2].active=false;
				AudioListener.volume=0;
				
			}	
			
			if(hit.collider.tag =="help")
			{
				 		// Slides the help object to y = -80 over 0.3 seconds at a constant rate.
				 		iTween.MoveTo(gameCtrl.help,iTween.Hash(
							"y",-80,
							"time",0.3f,
						  	"easetype","linear"
				  		));
			}
	 				
		}	
	}

	void ButtonClip()
	{
			// Reassigning the clip and calling Play restarts the single FXSound, so a new effect
			// cuts off one that is still playing.
			FXSound.clip=buttonClip;
			FXSound.Play();	
	}
	
	public void SmashClip()
	{
			FXSound.clip=smashClip;
			FXSound.Play();	
	}
	public void PlayClip()
	{
		
		PLAYSound.clip=playClip;
		PLAYSound.Play();
	}
}

/*
 * Runs a two-step menu: determineIndex 1 is the background choice and 2 is the character choice.
 * The page buttons slide two panels sideways with iTween; DetermineButton first swaps to the
 * character panels, then saves BackGround and Choose to PlayerPrefs and loads GamePlay, and GoBack
 * returns to step 1. The buy button shows only on the second character until a purchase is
 * recorded.
 */
using UnityEngine;

public class ModeCtrl : MonoBehaviour
{
	public GameObject sceneChoose;
	public GameObject characterChoose;
	
	public GameObject buyButton;
	
	public AudioSource FXSound;
	public AudioClip buttonClip;
	
	#region 场景人物的变量
	private int determineIndex;
	private int pageIndex;
	private int playerIndex;
	#endregion
	
	public GameObject[] mode;//场景
	public GameObject[] player;//人物
	public GameObject backBtn;
	
	/// <summary>
	/// Holds the saved KungfuState; 44, as written by PurchaseSuccess, marks the second character
	/// as bought.
	/// </summary>
	private int isBunneyPurchased;

	// Use this for initialization
	void Start ()
	{
		pageIndex = 0;
		playerIndex = 0;
		determineIndex = 1;
		
		isBunneyPurchased = PlayerPrefs.GetInt("KungfuState");
		backBtn.active = false;
		
		if(PlayerPrefs.GetInt("musicNum",0)== 0)
		{
			AudioListener.volume = 1;
		}
		else
		{
			AudioListener.volume = 0;
		}
			
	}
	// Update is called once per frame
	void Update ()
	{
	 	if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Logo");
		}
	}
	
	//确定按钮
	void DetermineButton()
	{
		ButtonClip(buttonClip);
		
		if(determineIndex == 1)
		{
			//关闭场景选择按钮
			sceneChoose.active = false;
			//打开人物选择按钮
			characterChoose.active = true;
			//打开返回按钮
			backBtn.active = true;
			//关闭场景选择界面
			for(int i=0;i<mode.Length;i++)
			{
				mode[i].active = false;
				// player is indexed up to mode.Length, so it must have at least as many entries as
				// mode.
				player[i].active = true;
			}		
					
			determineIndex = determineIndex + 1;
		}
		else if(determineIndex == 2)
		{
			PlayerPrefs.SetInt("BackGround",pageIndex);
			backBtn.active = true;
			//点击人物
			PlayerPrefs.SetInt("Choose", playerIndex);
			
			Application.LoadLevel("GamePlay");
		}
	}
	
	//向右翻页按钮
	void RightPageButton()
	{
		if(determineIndex == 1)
		{
			if(pageIndex == 0)
			{
				//翻页事件
				pageIndex = pageIndex + 1;
				// Panels sit at x 0 when shown and slide to -40 or 40 when hidden.
				MenuMove(mode[0],-40);
				MenuMove(mode[1],0);
			}
		}
		else
		{
			if(playerIndex == 0)
			{
				//下一个人物
				playerIndex = playerIndex+1;
				MenuMove(player[0],-40);
				MenuMove(player[1],0);
				// Waits out the 0.2 second slide, so the buy button appears after the panel
				// arrives.
				Invoke("BuyButtonActive",0.2f);
			}
		}
	}
	
	//向左翻页按钮
	void LeftPageButton()
	{	
		if(determineIndex == 1)
		{
			if(pageIndex == 1)
			{
				//前一张背景
				pageIndex = pageIndex - 1;
				MenuMove(mode[0],0);
				MenuMove(mode[1],40);
			}
		}
		else
		{
			if(playerIndex == 1)
			{
				//上一个人物
				playerIndex = playerIndex-1;
				MenuMove(player[0],0);
				MenuMove(player[1],40);
				// Called at once here because playerIndex is now 0, which hides the button.
				BuyButtonActive();
			}
		}
	}
		
	//播放事件
	void ButtonClip(AudioClip clip)
	{
		FXSound.clip = clip;
		FXSound.Play();
	}
	
	//菜单Move
	void MenuMove(GameObject move,float pos)
	{
		iTween.MoveTo(move,iTween.Hash("x",pos,"time",0.2f,"easetype","linear"));
	}
	
	//BuyButtonActive
	void BuyButtonActive()
	{
		buyButton.active = playerIndex == 1 && isBunneyPurchased != 44;
	}
	
	//购买Bunny
	void BuyBunney()
	{
		ButtonClip(buttonClip);
		Store.Buy("bunny", gameObject);
	}
	
	//购买成功
	void PurchaseSuccess()
	{
		buyButton.active = false;
		player[4].active = false;
		isBunneyPurchased = 44;
		PlayerPrefs.SetInt("KungfuState",44);
	}
	
	
	//点击返回按键
	void BackChooseScene()
	{
		ButtonClip(buttonClip);
		GoBack();
	}
	
	
	//点击Back按键时发生的事件
	void GoBack()
	{
		//显示场景选择界面
		determineIndex = determineIndex - 1;
		characterChoose.active = false;
		sceneChoose.active = true;
		
		buyButton.active = false;

		//重置场景选择界面
		for(int i=0;i<mode.Length;i++)
		{
			mode[i].active = true;
			// pageIndex and playerIndex keep their values, so the panels reopen where the player
			// left them.
			player[i].active = false;
		}
		
	
		backBtn.active = false;
	}
	
	private void PurchaseFailed()
	{
		Debug.Log("nima==nima");
	}
}

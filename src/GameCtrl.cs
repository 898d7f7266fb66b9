/*
 * Plays one level of brick smashing: Awake loads the saved background and character, and Update
 * polls the shared Strength object each frame. When Strength sets playAnimBool, SmashBrick plays
 * the strike, clears the flag and schedules Brick, which breaks bricks and schedules
 * AlterNumerical to score the strike. After the fifth strike the level is won or lost, and Win or
 * Failure follows after a delay with buttonEvent.buttonCtrl switched off meanwhile.
 */
using UnityEngine;

public class GameCtrl : MonoBehaviour {
	/// <summary>
	/// Poses for the first character, with rabbit holding the same for the second: index 0 at rest,
	/// 1 during a strike, 2 on a win, 3 on a failure; Awake hides the chosen character's poses past
	/// index 0.
	/// </summary>
	public GameObject[] rabbit;
	public GameObject[] player;
	public GameObject[] brick;
	public GameObject stars;
	public GameObject blast;
	public GameObject help;
	public GameObject shadow;
	public GameObject rabbitShadow;
	
	
	//力量信息
	private Strength strength;
	//按钮脚本事件
	private ButtonEvent buttonEvent;
	
	private int levelNum;	//关卡数
	private int scoreNum;	//总分数
	private int missionNum;	//任务数
	
	private int smashBrickNum;	//砸砖数
	/// <summary>
	/// Slot in smashBrick for the current strike, 0 to 4; reaching 5 ends the level.
	/// </summary>
	private int smashBrickIndex;//砸砖顺序
	private int smashBrickTotal;//砸砖总数
	
	private int backGround;//背景
	private int choose;//人物
	private string shadowPath;//阴影
	
	//运算模块
	public SpriteText leve;//关卡数
	public SpriteText score;//总分数
	public SpriteText total;//砸砖总数
	public SpriteText mission;//任务数
	public SpriteText[] smashBrick;//砸砖数
	
	void Awake(){
		//加载背景
		backGround = PlayerPrefs.GetInt("BackGround",0);
		//加载人物
		choose = PlayerPrefs.GetInt("Choose");
		//选择背景
		if(backGround == 0)
		{
			Instantiate(Resources.Load("Scene"),new Vector3(0,0,100),transform.rotation);
		}
		else
		{
			Instantiate(Resources.Load("BackGround1"),new Vector3(0,0,100),transform.rotation);
		}
		//选择人物
		if(choose == 0)
		{
			shadowPath = "Shadow/";
		 	for(int i =1;i<player.Length;i++)
			{
				player[i].active = false;
			}
			shadow.transform.position = new Vector3(0,shadow.transform.position.y,shadow.transform.position.z);
		}
		else
		{
			shadowPath = "RabbitShadow/";
		 	for(int i =1;i<rabbit.Length;i++)
			{
				rabbit[i].active = false;
			}
			stars.transform.position = new Vector3(-2.1f,1.9f,stars.transform.position.z);
			rabbitShadow.transform.position = new Vector3(0,rabbitShadow.transform.position.y,rabbitShadow.transform.position.z);
		}
		
		// Both lookups go by object name, so the scene must hold Triangle and ButtonEventScript
		// with these components.
		strength = GameObject.Find("Triangle").GetComponent<Strength>();
		buttonEvent = GameObject.Find("ButtonEventScript").GetComponent<ButtonEvent>();
	}
	
	// Use this for initialization
	void Start ()
	{
		levelNum = 1;
		scoreNum = 0;
		missionNum = 10;
		smashBrickNum = 0;
		smashBrickIndex = 0;
		smashBrickTotal = 0;
		
		//帮助
		iTween.MoveTo(help,iTween.Hash("y",0,"time",0.3f,"easetype","linear"));
		
		Numerical();
	}
	
	// Update is called once per frame
	void Update ()
	{
		stars.transform.Rotate(Vector3.forward * 100 * Time.deltaTime);
		SmashBrick();
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Mode");
		}
	}
	
	//砖头
	void Brick()
	{
		buttonEvent.SmashClip();
		// One brick per strength point: a strength of 7 animates Board/Brick0 through
		// Board/Brick6.
		for(int i=0;i<strength.strengthNum;i++)
		{
			PackedSprite brickSprite = GameObject.Find("Board/Brick" + i).GetComponent<PackedSprite>();
			// Random.Range with int bounds excludes the upper one, so each brick plays animation
			// 1, 2 or 3.
			int brickRandom = Random.Range(1, 4);
			brickSprite.PlayAnim(brickRandom);
		}
		
		Invoke("AlterNumerical",0.3f);
	}
	
	//表演砸砖动画
	void SmashBrick()
	{
		if(strength.playAnimBool)
		{
			buttonEvent.PlayClip();
			//开始砸砖
			if(choose == 0)
			{
				player[0].active = false;
				player[1].active = true;
			}
			else
			{
				rabbit[0].active = false;
				rabbit[1].active = true;
			}

			
			PackedSprite shadowCommence = GameObject.Find(shadowPath+"Cmmence").GetComponent<PackedSprite>();
			shadowCommence.PlayAnim("0");
			
			if(strength.strengthNum == 10)
			{
				iTween.ScaleTo(stars,iTween.Hash("x",1,"y",1,"z",1,"time",0.1f,"delay",0.2f,"easetype","linear"));
				iTween.ScaleTo(stars,iTween.Hash("x",0,"y",0,"z",0,"time",0.1f,"delay",0.5f,"easetype","linear"));
			}

			iTween.ScaleTo(blast,iTween.Hash("x",1,"y",1,"z",1,"time",0.1f,"delay",0.4f,"easetype","linear"));
			iTween.ScaleTo(blast,iTween.Hash("x",0,"y",0,"z",0,"time",0.1f,"delay",0.6f,"easetype","linear"));
			//播放结束
			strength.playAnimBool = false;
			
			// With the flag cleared above, this branch runs once per strike; Brick follows half a
			// second later, while the blast tweens run.
			Invoke("Brick",0.5f);
		}
	}
	
	//运算
	void Numerical()
	{
		//初始化
		leve.Text = levelNum.ToString();//关卡数
		total.Text = smashBrickTotal.ToString();//砸砖总数
		score.Text = scoreNum.ToString();//总分数
		mission.Text = missionNum.ToString();//任务数
		smashBrick[smashBrickIndex].Text = smashBrickNum.ToString();//砸砖数
		
	}
	
	//计算数据
	void AlterNumerical()
	{
		if(choose == 0)
		{
			player[0].active = true;
			player[1].active = false;
		}
		else
		{
			rabbit[0].active = true;
			rabbit[1].active = false;
		}
		
		// Each brick is worth 100 points: a strength of 7 adds 700 to the score and 7 to the level
		// total.
		scoreNum += strength.strengthNum * 100;
		smashBrickNum = strength.strengthNum;
		smashBrickTotal += smashBrickNum;
		Numerical();	
		
		// Advancing after Numerical keeps the count just written in this strike's slot; the next
		// strike writes the next slot.
		smashBrickIndex++;
		
		// Five strikes end the level; at level 1 with missionNum 10, strikes of 2, 1, 3, 2 and 2
		// total 10 and win, and anything lower fails.
		if(smashBrickIndex > 4 && smashBrickTotal >= missionNum)
		{
			//隐藏人物
			HidePoses();
			if(choose == 0)
			{
				player[2].active = true;
			}
			else
			{
				rabbit[2].active = true;
			}
			
			PackedSprite shadowWin = GameObject.Find(shadowPath+"Win").GetComponent<PackedSprite>();
			shadowWin.PlayAnim("0");
			buttonEvent.buttonCtrl = false;
			
			Invoke("Win",3.0f);
		}
		else if(smashBrickIndex > 4 && smashBrickTotal < missionNum)
		{
			//隐藏人物
			HidePoses();
			if(choose == 0)
			{
				player[3].active = true;
			}
			else
			{
				rabbit[3].active = true;
			}
			
			PackedSprite shadowFailure = GameObject.Find(shadowPath+"Failure").GetComponent<PackedSprite>();
			shadowFailure.PlayAnim("0");
			buttonEvent.buttonCtrl = false;
			
			
			Invoke("Failure",2.0f);
		}	
	}
	
	void Win()
	{
		//改变关卡情况
		levelNum++;
		// Each level asks for five more bricks than the last: 10, 15, 20 and so on.
		missionNum += 5;
		smashBrickNum = 0;
		smashBrickIndex = 0;
		smashBrickTotal = 0;
		
		// Winning level 9 starts over at level 1 and clears the score, which otherwise carries
		// across levels.
		if(levelNum > 9)
		{	
			//初始化
			levelNum = 1;
			scoreNum = 0;
			missionNum = 10;
			smashBrickNum = 0;
			smashBrickIndex = 0;
			smashBrickTotal = 0;
		}
		
		HidePoses();
		
		//调用人物
		if(choose == 0)
		{
			player[0].active = true;
		}
		else
		{
			rabbit[0].active = true;
		}
		
		// Clears the five strike counters and resets all ten brick sprites, so smashBrick needs at
		// least 5 entries and brick at least 10.
		ResetStrikes();
		Numerical();
		buttonEvent.buttonCtrl = true;
	}
	
	void Failure()
	{
		Application.LoadLevel("Mode");
	}
	
	
	//隐藏人物
	void HidePoses()
	{
		//隐藏人物
		if(choose == 0)
		{
			for(int o=0;o<player.Length;o++)
			{
				player[o].active = false;
			}
		}
		else
		{
			for(int o=0;o<rabbit.Length;o++)
			{
				rabbit[o].active = false;
			}
		}
	}
	
	//重新赋值
	void ResetStrikes()
	{
		//赋值砸砖
		for(int u=0;u<5;u++)
		{
			smashBrick[u].Text = "0";
		}
		
		//赋值方块
		for(int u=0;u<10;u++)
		{
			PackedSprite brickSprite = brick[u].GetComponent<PackedSprite>();
			brickSprite.PlayAnim("0");
		}
	}
}

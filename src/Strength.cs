/*
 * While strengthBool is true, moves the marker up and down and maps its height to a strength of 0
 * to 10; once Input.acceleration.y reaches 1 it stops, and two seconds later playAnimBool is set
 * for GameCtrl.
 */
using UnityEngine;

public class Strength : MonoBehaviour
{
	public float strength;		//力量
	public int strengthNum;		//力量值
	public bool strengthBool;	//局部判断
	public bool playAnimBool;	//全局判断
	
	private float dir;
	private ButtonEvent buttonEvent;
	
	public int[] characterModifier; //按人物区分的速度系数
	private int myModifier;
	
	
	// Use this for initialization
	void Start () 
	{	
		//初始化
		strengthBool = false;	//锤子不移动
		playAnimBool = false;	//计算不运算
		
		buttonEvent = GameObject.Find("ButtonEventScript").GetComponent<ButtonEvent>();
		
		myModifier = characterModifier[PlayerPrefs.GetInt("Choose")];
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(strengthBool == true)
		{
			//赋值
			transform.position = new Vector3(transform.position.x,Mathf.Lerp(-11.3f,0, Mathf.PingPong(Time.time * myModifier, 1)),transform.position.z);
			
			strength = Mathf.Lerp(0,10, Mathf.PingPong(Time.time * myModifier, 1));
		
			dir = Input.acceleration.y;
			if (dir >=1)
			{
				strengthBool = false;
				Invoke("PlayAnimBool",2);
			}
		}
		
		//运算
		if(playAnimBool == true)
		{
			// Truncating then adding one turns 6.4 into 7 bricks; the value stays put after
			// GameCtrl clears playAnimBool.
			strengthNum = (int)strength+1;
		}		
	}
	
	void PlayAnimBool()
	{
		playAnimBool = true;
	}
}

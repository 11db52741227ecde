/*
 * Drives the pause button and the shared run state. Start resets the statics and enters zanting. A
 * click while in kaishi switches to zanting, centers and enlarges the button and shows muban. A
 * click while in zanting disables the collider, plays a countdown through ChangeSprite, and wait()
 * then switches to kaishi and starts the background and enemy creation. While in kaishi, Update
 * adds frame time to gameTime and maxTime. In jieshu, it shrinks the button and reveals the end
 * panel, plus the win object on a win.
 */
using UnityEngine;
using System.Collections;

public class zantingControl : MonoBehaviour {
	public static float gameTime;
	public static float SpeedBg;
	public static float SpeedCreate;
	public GameObject uiend;
	public GameObject win;
	private bool isUpLoadScore=false;
	public UISprite uis;
	public BoxCollider bc;
	public enum gameState
	{
		kaishi,
		zanting,
		jieshu,
	}

	public static gameState gamestate;
	public static float score;
	public static float maxTime;
	public static bool sounds=true;

	public GameObject daojishi;
	public GameObject muban;
	public AudioClip acAnniu;
	public AudioClip acGo;
	public AudioClip acDaojishi;
	public AudioSource aSource;
	public UIAnchor uia;
	// Use this for initialization
	void Start () {
		// Static fields keep their values across scene loads, so each load resets them here before
		// play begins.
		Application.targetFrameRate=60;
		gamestate = gameState.zanting;
		score=0;

		enemyCreate.enemyIndex=0;
		enemyCreate.enemylrIndex=0;
		gameTime=0;
		SpeedBg=1.6f;
		SpeedCreate=0.7f;

		maxTime=0;

		aSource = this.GetComponent<AudioSource>();
		uia = this.GetComponent<UIAnchor>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		if(gamestate == gameState.jieshu)
		{
			// Scaling to 0.001 leaves the button in place but makes it practically invisible.
			this.transform.localScale = new Vector3(0.001f,0.001f,0);
			StartCoroutine(waitForUIEnd());
		}
		if(gamestate == gameState.kaishi)
		{
			isUpLoadScore = false;
			gameTime+=Time.deltaTime;
			maxTime+=Time.deltaTime;
		}
	}
	void OnClick()
	{
		if(gamestate == gameState.kaishi)
		{	
			uis.spriteName="kaishi";
			gamestate = gameState.zanting;
			muban.SetActive(true);
			uia.side = UIAnchor.Side.Center;
			uis.pivot = UIWidget.Pivot.Center;
			this.GetComponent<BoxCollider>().center = Vector3.zero;
			this.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
			if(sounds == true)
			{
			aSource.clip = acAnniu;
			aSource.Play();
			}
		}
		else if(gamestate == gameState.zanting)
		{
			// The collider stays off for the 4 s countdown plus 2 s after play starts, so clicks
			// cannot toggle the state during the countdown.
			bc.enabled = false;
			daojishi.SetActive(true);
			if(sounds == true)
			{
			aSource.clip = acDaojishi;
			aSource.Play();
			}
			uia.side = UIAnchor.Side.TopRight;
			uis.pivot = UIWidget.Pivot.TopRight;
			// With a top-right pivot, the collider is offset by -55,-55 to stay over the sprite;
			// the centered layout resets it to zero.
			this.GetComponent<BoxCollider>().center = new Vector3(-55,-55,0);
			this.transform.localScale = new Vector3(1,1,1);
			StartCoroutine(ChangeSprite());
			StartCoroutine(wait());


		}
	}

	/// <summary>
	/// Four seconds matches ChangeSprite's four one-second steps, so the state switches to kaishi
	/// as the countdown object is hidden.
	/// </summary>
	IEnumerator wait()
	{
		yield return new WaitForSeconds(4);
		uis.spriteName="zanting";
		muban.SetActive(false);
		gamestate = gameState.kaishi;
		bgSuiji.SendMessage("Start");
		enemy.SendMessage("Create");
		yield return new WaitForSeconds(2);

		bc.enabled = true;
	}
	public GameObject bgSuiji;
	public GameObject enemy;
	IEnumerator ChangeSprite()
	{
		TweenScale ts = daojishi.GetComponent<TweenScale>();
		ts.PlayForward();
		yield return new WaitForSeconds(1); 
		ts.ResetToBeginning();
		UISprite uis = daojishi.GetComponent<UISprite>();
		uis.spriteName = "22";
		uis.MakePixelPerfect();
		ts.PlayForward();
		if(sounds == true)
		{
		aSource.clip = acDaojishi;
		aSource.Play();
		}
		yield return new WaitForSeconds(1); 
		ts.ResetToBeginning();
		ts.PlayForward();
		uis.spriteName = "11";
		uis.MakePixelPerfect();
		if(sounds == true)
		{
		aSource.clip = acDaojishi;
		aSource.Play();
		}
		yield return new WaitForSeconds(1); 
		ts.ResetToBeginning();
		ts.PlayForward();
		uis.spriteName = "go";
		uis.MakePixelPerfect();
		if(sounds == true)
		{
		aSource.clip = acGo;
		aSource.Play();
		}
		yield return new WaitForSeconds(1); 
		ts.ResetToBeginning();
		uis.spriteName = "33";
		uis.MakePixelPerfect();
		daojishi.SetActive(false);
	}

	IEnumerator waitForUIEnd()
	{
		yield return new WaitForSeconds(0.8f);
		uiend.GetComponent<TweenPosition>().enabled=true;
		if(NewBehaviourScript.isWin)
		{
		win.SetActive(true);
		AudioSource aSource = win.GetComponent<AudioSource>();
		if(zantingControl.sounds==false)
		{
			aSource.enabled=false;
		}
		}
	}

}

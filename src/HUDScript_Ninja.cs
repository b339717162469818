/*
 * Ninja-mode HUD. Each OnGUI pass draws the score, the death count, control hints and an FPS
 * button. After ShowLoserMessage it shows a defeat banner for a few seconds. Update forwards
 * CheatLeft and CheatRight button presses to the player object, which Start finds by its Player
 * tag.
 */
using UnityEngine;

public class HUDScript_Ninja : HUDParentScript {

	public GUIStyle LargeTextStyle;
	float showLoserMessage;
	GameObject pPlayer;
	
	protected override void Start()
	{
		base.Start();
	    Debug.Log("HUD ChildStart");
		Application.targetFrameRate = 60;
		// Looked up once; OnGUI and Update assume the Player-tagged object exists and has a
		// PlayerParentScript.
		pPlayer = GameObject.FindWithTag("Player");
	}
	
	protected override void Update()
	{
		base.Update();
		// Once the time has run out the value stays at or below zero, which hides the banner.
		if(showLoserMessage > 0.0f)
		{
			showLoserMessage -= Time.deltaTime;
		}
		if(Input.GetButtonDown("CheatLeft"))
		{
			pPlayer.BroadcastMessage("CheatLeft");	
		}
		if(Input.GetButtonDown("CheatRight"))
		{
			pPlayer.BroadcastMessage("CheatRight");	
		}
	}
	
	void ShowLoserMessage()
	{
		// Seconds the defeat text stays on screen; Update counts it down.
		showLoserMessage = 5.0f;
	}
	
	void OnGUI ()
	{
		GUI.contentColor = new Color(255,255,255);
		
		string score = "Score: " + pPlayer.GetComponent<PlayerParentScript>().GetScore();
		GUI.Label(new Rect(200,5,100,20), score);
		string numDeaths = "Deaths: " + pPlayer.GetComponent<PlayerParentScript>().GetNumDeaths();
		GUI.Label(new Rect(200,20,100,20), numDeaths);
		GUI.contentColor = new Color(255,255,255);
		GUI.Label(new Rect(10,5,100,20), "Controls:");
		GUI.Label(new Rect(10,20,150,20), "Spacebar or Mouse");
		if(showLoserMessage > 0.0f)
		{
			GUI.Label(new Rect(150, 200, 300, 100), "You were defeated!!!", LargeTextStyle);
		}
		
		 SetGuiColorAndAlphaNoOverride(Color.white, Color.white, 0.0f, 1.0f);
		 if (GUI.Button(new Rect(5,50,35,30), " " + GetFPS())) 
		 {
	     }
	}
}

/*
 * Draws the knight runner's screens from MainScript_LC's gameState. Every OnGUI picks the
 * level-finished, menu, help, options, resume, pause or in-game view for the current state, and
 * its buttons move the game on through mainScript.GoToState. The player and main scripts push
 * values and events in through the public Update, Set, Enable, Show and Add methods. The timed
 * messages are countdowns set to a number of seconds, lowered each Update by the parent's
 * timeDelta and drawn while above zero. At a level's end the score plus bonus goes to the
 * leaderboard script.
 */
using UnityEngine;

/// <summary>
/// The knight runner's screen and menu: the menu, help and options screens start and set up the game,
/// and in play it shows the player's score, health, boost, combo and messages.
/// </summary>
public class HUDScript_LC : HUDParentScript {

	// HUD settings: no level select exists, so the level and its objective are set here
	public int currentLevel = (int)LEVELS.TUTORIAL;
	public int currentObjective = (int)objectiveEnum.POINTS;
	/// <summary>
	/// This is handed to the player as the bonus win score when the bonus info is shown.
	/// </summary>
	public int bonusGoal = 1000;
	public int maxHealth = 3, startingHealth = 3, maxBoost = 3, startingBoost = 0;
	// whether the slide-out gamepad is open; keys and joystick are polled only then
	public bool xperiaOpen;
	public AudioClip princessClip;
	
	public float pauseFraction;
	private int meatPower;
	private bool androidBillingSupported;
	private bool levelFinishedScreen;
	private bool jumpButtonVisible = true, attackButtonVisible = true;
	private float damageOverlayTime, systemMessageTime, bonusInfoTime, bonusProgressTime;
	private string systemMessage = string.Empty;
	
	protected override void Update()
	{
		base.Update();
		// timeScale is 0 while paused, so the easing runs on the parent's real-time timeDelta
		float target = mainScript.gameState == (int)GAMESTATE.PAUSED ? 1 : 0;
		// The step t is timeDelta*6 clamped to 1. From 0 with timeDelta 0.05 it goes 0.3, then
		// 0.51, approaching 1, and a frame of 1/6 second or more jumps straight to the target.
		pauseFraction = Mathf.Clamp01(Mathf.Lerp(pauseFraction, target, timeDelta * 6));
		// The timers keep falling below zero, and each view tests only for more than 0.
		damageOverlayTime -= timeDelta;
		systemMessageTime -= timeDelta;
		bonusInfoTime -= timeDelta;
		bonusProgressTime -= timeDelta;
		if(mainScript.gameState == (int)GAMESTATE.MAIN_GAME)
		{
			DrawDebug();
		}
	}
	
	// settings and state
	//***************************************************************
	public void ComputeHUDSpacing()
	{
		// The layout works in raw screen pixels, with no scaling.
		screenWidthMod = Screen.width;
		screenHeightMod = Screen.height;
	}
	public bool IsHelpMenuActive() { return mainScript.gameState == (int)GAMESTATE.HELP; }
	public int GetCurrentLevelNum() { return currentLevel; }
	public int GetCurrentScoringType() { return currentObjective; }
	public bool IsChallengeLevelActive()
	{
		// This relies on the endless objectives lying between ENDLESS_POINTS and
		// ENDLESS_DESTRUCTION in objectiveEnum, both ends included.
		return currentObjective >= (int)objectiveEnum.ENDLESS_POINTS && currentObjective <= (int)objectiveEnum.ENDLESS_DESTRUCTION;
	}
	/// <summary>
	/// The Compute methods hand back the fields unchanged, whatever the level.
	/// </summary>
	public int ComputeMaxHealth() { return maxHealth; }
	public int ComputeStartingHealth() { return startingHealth; }
	public int ComputeMaxBoost() { return maxBoost; }
	public int ComputeStartingBoost() { return startingBoost; }
	public bool IsXperiaOpen() { return xperiaOpen; }
	public bool IsIphoneActive() { return Application.platform == RuntimePlatform.IPhonePlayer; }
	public bool IsAndroidActive() { return Application.platform == RuntimePlatform.Android; }
	public bool IsOpenFeintEnabled() { return OpenFeint.enabled; }
	public bool IsOnLevelFinishedScreen() { return levelFinishedScreen; }
	
	public void SetGamePaused(bool isPaused)
	{
		// Unpausing goes to RESUME_GAME, whose screen waits for the Start button before entering
		// MAIN_GAME.
		mainScript.GoToState(isPaused ? (int)GAMESTATE.PAUSED : (int)GAMESTATE.RESUME_GAME);
	}
	
	// the player's values
	//***************************************************************
	public void UpdateScore() { SetValue((int)HUDTYPE.score, thePlayerScript.GetScore()); }
	public void UpdateHealthIcons() { SetValue((int)HUDTYPE.health, thePlayerScript.GetHealth()); }
	public void UpdateAttackIcons() { SetValue((int)HUDTYPE.meatPower, thePlayerScript.GetNumBoostPower()); }
	
	public override bool SetValue_Child(int type, float value)
	{
		if(type == (int)HUDTYPE.meatPower)
		{
			// The value is kept as an int, so 2.7 would show as 2. True claims this type, and
			// every other type gets false.
			meatPower = (int)value;
			return true;
		}
		return false;
	}
	
	void SetBonusObjectiveInfoActive()
	{
		// Sets the player's bonus target to bonusGoal and shows the level line for 3 seconds.
		thePlayerScript.SetBonusWinScore(bonusGoal);
		bonusInfoTime = 3;
	}
	public void ShowBonusObjectiveProgress() { bonusProgressTime = 2; }
	public void SetJumpButtonVisible(bool isVisible) { jumpButtonVisible = isVisible; }
	public void SetAttackButtonVisible(bool isVisible) { attackButtonVisible = isVisible; }
	public void EnableDamageOverlay() { damageOverlayTime = 0.5f; }
	
	public void AddSystemMessage(string message)
	{
		systemMessage = message;
		systemMessageTime = 4;
	}
	
	public void PlayPrincessSound()
	{
		if(mainScript.GetSoundEnabled())
		{
			// The clip plays only while sound is enabled.
			audio.PlayOneShot(princessClip);
		}
	}
	
	public void LevelFinished()
	{
		levelFinishedScreen = true;
		mainScript.PlayLevelFinishedMusic();
		// The score plus bonus is submitted under the current level number. The flag keeps the
		// finished screen up until its Menu button is pressed.
		theLeaderboardScript.SubmitHighScore(currentLevel, thePlayerScript.GetScorePlusBonus());
	}
	
	// purchases: no ads and no locks are in the game, so they are only kept
	//***************************************************************
	public void SetAndroidBillingSupported(bool isSupported) { androidBillingSupported = isSupported; }
	/// <summary>
	/// A purchase is recorded as its product id set to 1 in PlayerPrefs.
	/// </summary>
	public void IAPPurchaseSuccessful(string productId) { PlayerPrefs.SetInt(productId, 1); }
	public void UnlockPurchaseSuccessful() { PlayerPrefs.SetInt("LC_unlock", 1); }
	
	// screen
	//***************************************************************
	void OnGUI()
	{
		float w = screenWidthMod, h = screenHeightMod;
		GUI.contentColor = Color.white;
		switch(mainScript.gameState)
		{
		case (int)GAMESTATE.MAIN_MENU:
			// While the flag is set, the finished screen replaces the menu. Menu clears the flag
			// and re-enters MAIN_MENU.
			if(levelFinishedScreen)
			{
				GUI.Label(new Rect(w/2-100, h/4, 200, 20), "Level finished!");
				GUI.Label(new Rect(w/2-100, h/4+20, 200, 20), "Score: " + thePlayerScript.GetScorePlusBonus());
				if(GUI.Button(new Rect(w/2-50, h/2, 100, 30), "Menu"))
				{
					levelFinishedScreen = false;
					mainScript.GoToState((int)GAMESTATE.MAIN_MENU);
				}
			}
			else
			{
				// Play is offered only once the main script reports its audio loaded.
				if(!mainScript.audioLoaded)
				{
					GUI.Label(new Rect(w/2-50, h/2-40, 100, 20), "Loading...");
				}
				else if(GUI.Button(new Rect(w/2-50, h/2-40, 100, 30), "Play"))
				{
					mainScript.GoToState((int)GAMESTATE.NEW_GAME);
				}
				if(GUI.Button(new Rect(w/2-50, h/2, 100, 30), "Help"))
				{
					mainScript.GoToState((int)GAMESTATE.HELP);
				}
				if(GUI.Button(new Rect(w/2-50, h/2+40, 100, 30), "Options"))
				{
					mainScript.GoToState((int)GAMESTATE.OPTIONS);
				}
			}
			break;
		case (int)GAMESTATE.HELP:
			GUI.Label(new Rect(20, 20, w-40, 20), "Touch the left half to jump, again in the air to jump twice; hold to glide.");
			GUI.Label(new Rect(20, 40, w-40, 20), "Touch the right half to attack; with meat you boost.");
			GUI.Label(new Rect(20, 60, w-40, 20), "Smash rocks, kick chests and chickens, and reach the castle.");
			DrawBackButton(w, h);
			break;
		case (int)GAMESTATE.OPTIONS:
			if(GUI.Button(new Rect(w/2-60, h/2-40, 120, 30), "Music: " + (mainScript.GetMusicEnabled() ? "On" : "Off")))
			{
				mainScript.SetMusicEnabled(!mainScript.GetMusicEnabled());
			}
			if(GUI.Button(new Rect(w/2-60, h/2, 120, 30), "Sound: " + (mainScript.GetSoundEnabled() ? "On" : "Off")))
			{
				mainScript.SetSoundEnabled(!mainScript.GetSoundEnabled());
			}
			if(androidBillingSupported)
			{
				// This label appears only after the store has reported billing support.
				GUI.Label(new Rect(w/2-60, h/2+40, 120, 20), "Store: billing supported");
			}
			DrawBackButton(w, h);
			break;
		case (int)GAMESTATE.RESUME_GAME:
			if(GUI.Button(new Rect(w/2-50, h/2, 100, 30), "Start"))
			{
				mainScript.GoToState((int)GAMESTATE.MAIN_GAME);
			}
			break;
		case (int)GAMESTATE.PAUSED:
			GUI.Label(new Rect(w/2-50, h/2-40, 100, 20), "Paused");
			if(GUI.Button(new Rect(w/2-50, h/2, 100, 30), "Resume"))
			{
				SetGamePaused(false);
			}
			break;
		case (int)GAMESTATE.MAIN_GAME:
			DrawGame(w, h);
			break;
		}
		// The system message shows over every state for 4 seconds after AddSystemMessage.
		if(systemMessageTime > 0)
		{
			GUI.Label(new Rect(w/2-150, h-30, 300, 20), systemMessage);
		}
	}
	
	void DrawBackButton(float w, float h)
	{
		if(GUI.Button(new Rect(w/2-50, h-50, 100, 30), "Back"))
		{
			mainScript.GoToState((int)GAMESTATE.MAIN_MENU);
		}
	}
	
	void DrawGame(float w, float h)
	{
		if(GUI.Button(new Rect(5, 5, 60, 30), "Pause"))
		{
			SetGamePaused(true);
		}
		GUI.Label(new Rect(w-160, 5, 150, 20), "Score: " + playerScore);
		GUI.Label(new Rect(80, 5, 150, 20), "Health: " + playerHealth + "/" + thePlayerScript.GetMaxHealth());
		GUI.Label(new Rect(80, 25, 150, 20), "Boost: " + meatPower + "/" + thePlayerScript.GetNumBoostPowerMax());
		if(thePlayerScript.GetNumSmashCombos() > 0)
		{
			GUI.Label(new Rect(w-160, 25, 150, 20), "Combo x" + thePlayerScript.GetNumSmashCombos());
		}
		if(bonusInfoTime > 0)
		{
			// Shows the level number, its LEVELS name and its objectiveEnum name.
			GUI.Label(new Rect(w/2-150, 50, 300, 20), "Level " + currentLevel + " " + (LEVELS)currentLevel + ": " + (objectiveEnum)currentObjective);
		}
		if(bonusProgressTime > 0)
		{
			GUI.Label(new Rect(w/2-150, 70, 300, 20), "Bonus: " + thePlayerScript.GetBonusScore() + "/" + thePlayerScript.GetBonusWinScore());
		}
		if(damageOverlayTime > 0)
		{
			// A full-screen label stays up for half a second after EnableDamageOverlay.
			GUI.Label(new Rect(0, 0, w, h), "Ouch!");
		}
		// Each control label needs both its visible flag and the player's report that the control
		// is available.
		if(jumpButtonVisible && thePlayerScript.IsJumpAvailable())
		{
			GUI.Label(new Rect(10, h-30, 100, 20), "Jump");
		}
		if(attackButtonVisible && thePlayerScript.IsAttackAvailable())
		{
			// Reads Boost while the player holds boost power, else Attack.
			GUI.Label(new Rect(w-110, h-30, 100, 20), thePlayerScript.GetNumBoostPower() > 0 ? "Boost" : "Attack");
		}
	}
}

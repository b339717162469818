using UnityEngine;
using System.Collections;

/// <summary>
/// gameState PAUSED means paused; GoToState(NEW_GAME) starts a game and then sets the state to
/// RESUME_GAME.
/// </summary>
public class MainParentScript : BaseObjectScript
{
  //vars
  public int gameState;
  public GameObject musicObj_regular;
  public GameObject musicObj_fast;
  public GameObject musicObj_lameTitle;
  public GameObject musicObj_levelFinished;
  public AudioClip[] audioClips;
  private AudioSource currentSource;
  
  // Options interactions
  private bool musicEnabled = true;
  private bool soundEnabled = true;
  private float musicVolume = .4f;
  private float soundVolume = 1;
  // Audio and music
  public bool audioLoaded;
  private int musicState;
  private AudioSource fadeOutAudioSource;
  public enum MUSICSTATE {
	MAIN_MENU,
	LOOP_REG,
	LOOP_FAST,
	LOOP_FASTEST,
	LEVEL_FINISHED,
	PAUSED
  }
  
  public bool GetMusicEnabled()
  {
	return musicEnabled;
  }
  public bool GetSoundEnabled()
  {
	return soundEnabled;
  }
  
  public float GetMusicVolume()
  {
	return musicVolume;
  }
  public float GetSoundVolume()
  {
	return soundVolume;
  }
  public bool IsGamePaused()
  {
	if(gameState == (int)GAMESTATE.PAUSED)
	{
		return true;
	} else
	{
		return false;
	}
  }
  
  public void SetMusicEnabled(bool enable)
  {
    musicEnabled = enable;
	// While paused, music stays paused even when it is enabled.
	if(gameState != (int)GAMESTATE.PAUSED)
	{
		if(!musicEnabled)
		{
			PauseAllMusic();
		}else
		{
			if(currentSource != null)
			{
				currentSource.Play();
			}
		}
	}
  }
  
  public void SetSoundEnabled(bool enable)
  {
    soundEnabled = enable;
	SetAudioLevels();
  }
  
  protected override void Start()
  {
	base.Start();
    
    // Initalize sounds on/off
    if(PlayerPrefs.GetInt("musicEnabled", 1) > 0)
    {
      musicEnabled = true;
    }else
    {
      musicEnabled = false;
    }
    if(PlayerPrefs.GetInt("soundEnabled", 1) > 0)
    {
      soundEnabled = true;
    }else
    {
      soundEnabled = false;
    }
	// Global vars
    gameState = (int)GAMESTATE.MAIN_MENU;
	musicState = (int)MUSICSTATE.MAIN_MENU;
	StartCoroutine(InitAudio());
  }
  
  void OnApplicationQuit ()
  {
    if(musicEnabled)
    {
      PlayerPrefs.SetInt("musicEnabled", 1);
    }else
    {
      PlayerPrefs.SetInt("musicEnabled", 0);
    }
    if(soundEnabled)
    {
      PlayerPrefs.SetInt("soundEnabled", 1);
    }else
    {
      PlayerPrefs.SetInt("soundEnabled", 0);
    }
  }
  
  private void SetAudioLevels()
  {
	AudioSource[] audioSources = (AudioSource[])GameObject.FindObjectsOfType(typeof(AudioSource));
	foreach(AudioSource theAudioSrc in audioSources)
	{
		// Music sources and the main object's own source keep their volume and are skipped.
		if(theAudioSrc.tag == "Music" || theAudioSrc.tag == "MainGameObj")
		{
			continue;
		}
		if(soundEnabled)
		{
			theAudioSrc.volume = soundVolume;
		} else
		{
			theAudioSrc.volume = 0;
		}
	}
  }

	/// <summary>
	/// Plays each clip and each music track once at volume 0 so that later playback starts without
	/// a skip.
	/// </summary>
	private System.Collections.IEnumerator InitAudio()
	{
		//prevent standard unity audio from playing
		audio.volume = 0;
		//iOS can't handle much, so we play one sound at a time
		foreach( AudioClip theClip in audioClips)
		{
			if(theClip)
			{
				audio.PlayOneShot(theClip);
				yield return new WaitForSeconds(.0f);
				audio.Stop ();
			}
		}
		audio.volume = soundVolume;
		///////////////////////Using the music objects to prevent skipping on iOS - believe it or not this works...
		musicObj_regular.audio.volume = 0;
		musicObj_regular.audio.Play();
		yield return new WaitForSeconds(.03f);
		musicObj_regular.audio.Stop ();
		musicObj_regular.audio.volume = musicVolume;
		yield return new WaitForSeconds(.03f);
		
		musicObj_fast.audio.volume = 0;
		musicObj_fast.audio.Play();
		yield return new WaitForSeconds(.03f);
		musicObj_fast.audio.Stop ();
		musicObj_fast.audio.volume = musicVolume;
		yield return new WaitForSeconds(.03f);
		
		musicObj_levelFinished.audio.volume = 0;
		musicObj_levelFinished.audio.Play();
		yield return new WaitForSeconds(.03f);
		musicObj_levelFinished.audio.Stop ();
		musicObj_levelFinished.audio.volume = musicVolume;
		yield return new WaitForSeconds(.03f);
		
		musicObj_lameTitle.audio.volume = 0;
		musicObj_lameTitle.audio.Play();
		yield return new WaitForSeconds(.03f);
		musicObj_lameTitle.audio.Stop ();
		musicObj_lameTitle.audio.volume = musicVolume;
		//fake start - we're resetting the time because on certain devices the first few seconds of the track get cut off
		//			- it doesn't happen when restarting the track, so we play it without sound for a bit 
		yield return new WaitForSeconds(3);
		
		// Play Menu Music
		if(musicEnabled)
		{
			musicObj_lameTitle.audio.Play();
		}
		musicState = (int)MUSICSTATE.MAIN_MENU;
		currentSource = musicObj_lameTitle.audio;
		// Until this is set, currentSource is null and GoToState(RESUME_GAME) would throw.
		audioLoaded = true;
	}

  // Start a new game
  protected virtual void StartNewGame()
  {
	SetAudioLevels();  // Set audio levels for gamescene
	
	// Reset misc instances
	mainScript.SetSoundPitch(1);
	
	// This start new game call method will need to be overridden to initialize/reset different stuff in child scripts.
    // Reset the player
	thePlayerScript.RestartGame();
  }
  
  public virtual void GoToState(int state)  
  {
	switch(state)
	{
	  case (int)GAMESTATE.MAIN_MENU:
		// Set the game state
		gameState = state;
		PauseAllMusic();
		if(musicEnabled)
		{
			musicObj_lameTitle.audio.Play();
		}
		currentSource = musicObj_lameTitle.audio;
	    musicState = (int)MUSICSTATE.MAIN_MENU;
		break;
	  case (int)GAMESTATE.MAIN_GAME:
	    gameState = state;
		Time.timeScale = 1.0f;
		break;
	  case (int)GAMESTATE.NEW_GAME:
	    // The new game enters RESUME_GAME, whose case sets timeScale to 0, but the timeScale of 1
	    // set after it wins.
	    gameState = (int)GAMESTATE.RESUME_GAME;
		PauseAllMusic();
		musicObj_regular.audio.time = 0;
		if(musicEnabled)
		{
			musicObj_regular.audio.Play();
		}
		currentSource = musicObj_regular.audio;
		musicState = (int)MUSICSTATE.LOOP_REG;
	    StartNewGame();
		Time.timeScale = 1.0f;
		break;
	  case (int)GAMESTATE.HELP:
		gameState = state;
		break;
	  case (int)GAMESTATE.OPTIONS:
		gameState = state;
		break;
	  case (int)GAMESTATE.LEADERBOARDS:
		gameState = state;
		break;
	  case (int)GAMESTATE.PAUSED:
	    gameState = state;
		PauseAllMusic();
	    Time.timeScale = 0;
		break;
	  case (int)GAMESTATE.RESUME_GAME:
		gameState = state;
		if(musicEnabled && !currentSource.isPlaying) {currentSource.Play();}
        Time.timeScale = 0;
		break;
	  default:
	    gameState = (int)GAMESTATE.MAIN_MENU;
		break;
	}
  }

  public void PlayThisSound(int sound)
  {
	// Index sound must be inside audioClips, or this throws.
	if(GetSoundEnabled() && audio && audioClips[sound]) 
	{
        audio.PlayOneShot(audioClips[sound]);
    }
  }
  
  public void SetSoundPitch(float val)
  {
    audio.pitch = val;
  }

  public void PauseAllMusic()
  {
	musicObj_regular.audio.Pause();
	musicObj_lameTitle.audio.Pause();
	musicObj_fast.audio.Pause();
	musicObj_levelFinished.audio.Pause();
  }
  
  public void PlayLevelFinishedMusic()
  {
	PauseAllMusic();
	musicObj_levelFinished.audio.time = 0;
	if(musicEnabled)
	{
		musicObj_levelFinished.audio.Play();
	}
	currentSource = musicObj_levelFinished.audio;
	musicState = (int)MUSICSTATE.LEVEL_FINISHED;
  }

  public void SetMusicSpeed(float newSpeed)
  {
	// Uses hysteresis: fast music at 0.75 or more and regular below 0.68, so speeds in between do
	// not flip the tracks back and forth.
	if(gameState == (int)GAMESTATE.MAIN_GAME && (!thePlayerScript.IsCastleHit()))
	{
		if(newSpeed >= (1f - 0.25f) && musicState != (int)MUSICSTATE.LOOP_FAST)
		{
			musicObj_regular.audio.Pause();
			if(musicEnabled)
			{
				musicObj_fast.audio.Play();
			}
			currentSource = musicObj_fast.audio;
			musicState = (int)MUSICSTATE.LOOP_FAST;
		}else if(newSpeed < (1f - 0.32f) && musicState != (int)MUSICSTATE.LOOP_REG)
		{
			musicObj_lameTitle.audio.Pause();
			musicObj_fast.audio.Pause();
			if(musicEnabled)
			{
				musicObj_regular.audio.Play();
			}
			currentSource = musicObj_regular.audio;
			musicState = (int)MUSICSTATE.LOOP_REG;
		}
	}
  }

  public void StartFadingOutCurrentMusic()
  {
	fadeOutAudioSource = currentSource;
  	StartCoroutine(FadeMusic());
  }
  
  private System.Collections.IEnumerator FadeMusic()
  {
	// The fade is per frame rather than timed: each frame the volume moves 1.5% toward 0, and it
	// stops below 0.02; afterwards the volume goes back to musicVolume so the source can play
	// again.
	while(fadeOutAudioSource.volume > .02f)
	{
		fadeOutAudioSource.volume = Mathf.Lerp(fadeOutAudioSource.volume, 0, .015f);
		yield return 0;
	}
	fadeOutAudioSource.Stop();
	fadeOutAudioSource.volume = musicVolume;
  }
}

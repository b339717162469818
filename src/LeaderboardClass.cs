/*
 * Submits a level's high score to an OpenFeint leaderboard on iPhone or Android builds, choosing
 * the leaderboard ID from the level number.
 */
using UnityEngine;

public class LeaderboardClass : BaseObjectScript
{
	public void SubmitHighScore(int levelNum, int highScoreAmount)
	{
		if (theHudScript.IsIphoneActive() || theHudScript.IsAndroidActive())
		{
			SubmitHighScore_OpenFeint(levelNum, highScoreAmount);
		}
	}
	
	private void SubmitHighScore_OpenFeint(int levelNum, int highScoreAmount)
	{
		Debug.Log("SubmitHighScore_OpenFeint: " + levelNum + ": " + highScoreAmount);
		if(theHudScript.IsOpenFeintEnabled())
		{
			bool bFound = true;
			string leaderboardID = string.Empty;
			switch(levelNum)
			{
			case (int)LEVELS.NUGGIE: 
				leaderboardID = "802096";
				break;
			case (int)LEVELS.WINGIE_BOSS: 
				leaderboardID = "803886";
				break;
			case (int)LEVELS.E3_DEMO: 
				leaderboardID = "803896";
				break;
			case (int)LEVELS.E3_DEMO_WIN: 
				leaderboardID = "803906";
				break;
			default: 
				// Four named levels have their own boards. Any other level from 1 to 24 shares one
				// board, e.g. level 7 goes to "803916" unless it equals a named LEVELS value.
				// Levels 0 and below, and 25 and above, are logged and skipped.
				if(levelNum >= 1 && levelNum < 25) 
				{
					leaderboardID = "803916";
				}
				else
				{
					Debug.Log("SubmitHighScore_Android error, levelNum out of range");
					bFound = false;
				}
				break;
			}
			
			if(bFound) 
			{
				OpenFeint.SubmitScore(leaderboardID, highScoreAmount);
			}
		}
		else
		{
			Debug.Log("SubmitHighScore_OpenFeint error, OF not available");
		}
	}
}

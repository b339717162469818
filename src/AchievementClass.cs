/*
 * Keeps a completion flag for each award and reports awards to OpenFeint on mobile builds. Callers
 * pass either an awardEnum name, which FlagAchievementCompleted turns into its index, or the index
 * itself. AwardAchievement checks the HUD's iPhone and Android flags, then
 * AwardAchievement_OpenFeint maps the index to a service achievement ID, unlocks it and sets the
 * flag. Start must run before any other method, since the flag array is created there.
 */
using UnityEngine;

public class AchievementClass : BaseObjectScript
{
	/// <summary>
	/// One flag per award number, indices 0 to MAX_OPTIONS - 1; any other number throws
	/// IndexOutOfRangeException.
	/// </summary>
	private bool[] achievementCompleted;
	
	/// <summary>
	/// Until this runs the array is null, so IsAchievementCompleted and both flag setters throw
	/// NullReferenceException.
	/// </summary>
	protected override void Start()
	{
		// One slot for each award in awardEnum.
		achievementCompleted = new bool[(int)awardEnum.MAX_OPTIONS];
		for(int i=0; i < (int)awardEnum.MAX_OPTIONS; ++i) { achievementCompleted[i] = false; }
	}
	
	/// <summary>
	/// awardNum is the enum's integer value, e.g. (int)awardEnum.FACEBOOK.
	/// </summary>
	public bool IsAchievementCompleted(int awardNum)
	{
		return achievementCompleted[awardNum];
	}
	
	public void FlagAchievementCompleted(string awardName)
	{
		// Enum.Parse is case-sensitive and throws ArgumentException for a name not in awardEnum; a
		// numeric string parses to that number, which can then fall outside the array.
		int awardNum = GetAchievementNumFromString(awardName);
		achievementCompleted[awardNum] = true;
	}
	
	private int GetAchievementNumFromString(string awardName)
	{
		// The award's number is its place in awardEnum.
		return (int)System.Enum.Parse(typeof(awardEnum), awardName);
	}
	
	public void LogCompletedAchievements()
	{
	}
	
	/// <summary>
	/// Unless the HUD reports iPhone or Android, nothing happens, not even the flag being set.
	/// </summary>
	public void AwardAchievement(int awardNum)
	{
		if (theHudScript.IsIphoneActive() || theHudScript.IsAndroidActive())
		{
			LogCompletedAchievements();
			AwardAchievement_OpenFeint(awardNum);
		}
	}
	
	private void AwardAchievement_OpenFeint(int awardNum)
	{
		// With OpenFeint disabled the flag is left unchanged, so IsAchievementCompleted reports
		// only awards that were sent.
		if(theHudScript.IsOpenFeintEnabled())
  		{
			int achievementId = 0;
			// Awards with no case here keep 0.
			switch(awardNum)
			{
			case (int)awardEnum.FACEBOOK:
				achievementId = 1060862;
				break;
			case (int)awardEnum.CHICKEN_PUNTS_5000:
				achievementId = 1062472;
				break;
			case (int)awardEnum.TREASURE_LOOTS_4000:
				achievementId = 1063102;
				break;
			case (int)awardEnum.ROCKS_SMASHED_3000:
				achievementId = 1063112;
				break;
			case (int)awardEnum.PLAYER_IN_AIR_12:
				achievementId = 1063132;
				break;
			case (int)awardEnum.PLAYER_ZERO_BONUS:
				achievementId = 1063152;
				break;
			case (int)awardEnum.PLAYER_MARATHON_RUN:
				achievementId = 1063122;
				break;
			case (int)awardEnum.CHESTS_LOOTED_IN_AIR_7:
				achievementId = 1063142;
				break;
			case (int)awardEnum.ONE:
				achievementId = 1062802;
				break;
			case (int)awardEnum.TWO_BONUS:
				achievementId = 1062812;
				break;
			case (int)awardEnum.THREE:
				achievementId = 1062822;
				break;
			case (int)awardEnum.FIVE_BONUS:
				achievementId = 1062832;
				break;
			case (int)awardEnum.NINE:
				achievementId = 1062842;
				break;
			case (int)awardEnum.TEN_BONUS:
				achievementId = 1062892;
				break;	
			case (int)awardEnum.FOURTEEN:
				achievementId = 1062872;
				break;
			case (int)awardEnum.FIFTEEN_BONUS:
				achievementId = 1062912;
				break;
			case (int)awardEnum.TWENTY:
				achievementId = 1062942;
				break;
			case (int)awardEnum.TWENTYONE_BONUS:
				achievementId = 1063052;
				break;
			case (int)awardEnum.TWENTYTWO_BONUS:
				achievementId = 1063062;
				break;
			case (int)awardEnum.TWENTYTHREE_BONUS:
				achievementId = 1063072;
				break;
			case (int)awardEnum.TWENTYFOUR_BONUS:
				achievementId = 1063082;
				break;
			case (int)awardEnum.TWENTYFOUR:
				achievementId = 1063092;
				break;
			}
			// The ID is sent as its decimal text, e.g. 1060862 becomes "1060862".
			OpenFeint.UnlockAchievement("" + achievementId);
			// An awardNum outside the array throws here, after the unlock call has already been
			// made.
			achievementCompleted[awardNum] = true;
			// The logged percentage is a fixed 100, not computed progress.
			Debug.Log("AwardAchievement_Iphone: " + awardNum + ", " + (100.0f) + "%");
		}
	}
}

using UnityEngine;

public class AchievementClass : BaseObjectScript
{
	/// <summary>
	/// One flag per award number, indices 0 to 33; any other number throws
	/// IndexOutOfRangeException.
	/// </summary>
	private bool[] achievementCompleted;
	
	protected override void Start()
	{
		// Sized 34 to match the highest award number, 33, used below.
		achievementCompleted = new bool[34];
		for(int i=0; i < 34; ++i) { achievementCompleted[i] = false; }
	}
	
	public bool IsAchievementCompleted(int awardNum)
	{
		return achievementCompleted[awardNum];
	}
	
	public void FlagAchievementCompleted(string awardName)
	{
		int awardNum = GetAchievementNumFromString(awardName);
		achievementCompleted[awardNum] = true;
	}
	
	private int GetAchievementNumFromString(string s)
	{
		// The award's number is its place in awardEnum.
		return (int)System.Enum.Parse(typeof(awardEnum), s);
	}
	
	public void LogCompletedAchievements()
	{
	}
	
	public void AwardAchievement(int awardNum)
	{
		// Awarding only happens on the two mobile platforms; elsewhere this call does nothing.
		if (theHudScript.IsIphoneActive() || theHudScript.IsAndroidActive())
		{
			LogCompletedAchievements();
			AwardAchievement_OpenFeint(awardNum);
		}
	}
	
	private void AwardAchievement_OpenFeint(int awardNum)
	{
		if(theHudScript.IsOpenFeintEnabled())
  		{
			int achievementString = 0;
			// Numbers 14, 15 and 16 have no case and keep 0.
			switch(awardNum)
			{
			case 33:
				achievementString = 1060862;
				break;
			case 17:
				achievementString = 1062472;
				break;
			case 22:
				achievementString = 1063102;
				break;
			case 27:
				achievementString = 1063112;
				break;
			case 29:
				achievementString = 1063132;
				break;
			case 30:
				achievementString = 1063152;
				break;
			case 31:
				achievementString = 1063122;
				break;
			case 32:
				achievementString = 1063142;
				break;
			case 0:
				achievementString = 1062802;
				break;
			case 1:
				achievementString = 1062812;
				break;
			case 2:
				achievementString = 1062822;
				break;
			case 3:
				achievementString = 1062832;
				break;
			case 4:
				achievementString = 1062842;
				break;
			case 5:
				achievementString = 1062892;
				break;	
			case 6:
				achievementString = 1062872;
				break;
			case 7:
				achievementString = 1062912;
				break;
			case 8:
				achievementString = 1062942;
				break;
			case 9:
				achievementString = 1063052;
				break;
			case 10:
				achievementString = 1063062;
				break;
			case 11:
				achievementString = 1063072;
				break;
			case 13:
				achievementString = 1063082;
				break;
			case 12:
				achievementString = 1063092;
				break;
			}
			OpenFeint.UnlockAchievement("" + achievementString);
			// Set whether or not the switch matched, but only when the enabled check above passed.
			achievementCompleted[awardNum] = true;
			Debug.Log("AwardAchievement_Iphone: " + awardNum + ", " + (100.0f) + "%");
		}
	}
}

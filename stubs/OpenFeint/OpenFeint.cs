// Stand-in for OpenFeint, the leaderboard and achievement service that LeaderboardClass and AchievementClass
// were written for: off until turned on; it keeps the scores sent to each leaderboard id and the achievement
// ids unlocked. There is no server. Not OpenFeint's code.
using System.Collections.Generic;

public static class OpenFeint
{
	public static bool enabled;
	public static readonly Dictionary<string, List<int>> scores = new Dictionary<string, List<int>>();
	public static readonly HashSet<string> unlocked = new HashSet<string>();

	public static void SubmitScore(string leaderboardId, int score)
	{
		if (!scores.ContainsKey(leaderboardId)) scores[leaderboardId] = new List<int>();
		scores[leaderboardId].Add(score);
	}

	public static void UnlockAchievement(string achievementId) { unlocked.Add(achievementId); }
}

using UnityEngine;

/// <summary>
/// Each value is the objectiveEnum value it goes with, since GetCurrentScoringType returns the
/// level's objective.
/// </summary>
public enum SCORING_TYPE
{
	TIMED_LEVEL = (int)objectiveEnum.CHESTS,
	SCORE_LEVEL = (int)objectiveEnum.CHICKENS,
	BOSS_LEVEL = (int)objectiveEnum.DESTRUCTION,
}

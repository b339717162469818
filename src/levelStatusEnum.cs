/*
 * Lists level progress states; MAXOPTIONS equals 7, the count of states before it.
 */
using UnityEngine;

public enum levelStatusEnum
{
	LOCKED,
	NEWLYUNLOCKED,
	UNLOCKED,
	FINISHED,
	FINISHED_BONUS_A,
	FINISHED_BONUS_B,
	FINISHED_BONUS_C,
	MAXOPTIONS,
}

/*
 * Lists objective kinds; MAXOPTIONS equals 10, the count of entries before it.
 */
using UnityEngine;

public enum objectiveEnum {	
	NONE,	
	POINTS,	
	CHICKENS,
	CHESTS,	
	DESTRUCTION,	
	LONGJUMP,
	ENDLESS_POINTS,
	ENDLESS_CHICKENS,
	ENDLESS_CHESTS,
	ENDLESS_DESTRUCTION,
	MAXOPTIONS,	
}

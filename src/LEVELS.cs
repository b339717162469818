using UnityEngine;

/// <summary>
/// Numbered from 1 in the order the generator lists them: BOSS is 24, and NUGGIE to E3_DEMO_WIN are
/// 26 to 29, the levels with a leaderboard of their own.
/// </summary>
public enum LEVELS
{
	TUTORIAL = 1,
	PRACTICE,
	ARMOR,
	SWEETS,
	ROLLERS,
	BREADED,
	MICE,
	GOLDEN,
	GLASS,
	JELLY,
	FRICASSEE,
	POULET,
	COFFEE,
	BOWLED,
	MAZE,
	CHICKEN,
	PIZZA,
	PEPPERONI,
	PARROT,
	RECALL,
	BALLS,
	TOFU,
	WINGS,
	BOSS,
	WINGIE,
	NUGGIE,
	WINGIE_BOSS,
	E3_DEMO,
	E3_DEMO_WIN,
}

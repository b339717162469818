/*
 * Lists sound effect identifiers, valued 0 to 13 in declared order.
 */
using UnityEngine;

public enum soundEnum
{
	ATTACK_PICKUP,
	CASTLE_INFLATED_POP,
	CHEST,
	CHICKEN_A,
	CHICKEN_B,
	HAY,
	PLAYER_SPIKE_HIT,
	PLAYER_TERRAIN_HIT,
	POPCORN,
	ROCK_BREAK,
	CASTLE_BREAK_CARDBOARD,
	CASTLE_BREAK_CARDBOARD_B,
	HUT,
	SCARECROW,
}

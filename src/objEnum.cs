/*
 * Lists object kinds, including random pickup and obstacle entries.
 */
using UnityEngine;

public enum objEnum
{
	ROCKTWO,			
	SPIKES,
	HAY,
	CORN,
	BARN,
	ATTACKBOOST,
	HEART,
	CHESTONE,
	BUSHES_A,
	BUSHES_B,
	GRASS_A,
	GRASS_B,
	GRASS_C,
	CHICKEN_A,
	CHICKEN_B,
	WINDMILL,
	CASTLEONE,
	RANDOM_PICKUP,
	RANDOM_OBSTACLE,
	
	/// <summary>
	/// Equals 19, the count of entries above; NONE follows it.
	/// </summary>
	OBJS_MAX,
	NONE,
}

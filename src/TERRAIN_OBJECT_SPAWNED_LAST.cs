using UnityEngine;

/// <summary>
/// What a generated piece carries; NONE is the empty slot, where chests, pickups and obstacles go.
/// </summary>
public enum TERRAIN_OBJECT_SPAWNED_LAST
{
	NONE,
	SCARECROW,
	SPIKETRAP,
	MALLET,
	BARN,
	WINDMILL,
	CASTLE,
}

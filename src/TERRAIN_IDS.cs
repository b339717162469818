using UnityEngine;

/// <summary>
/// Indexes terrainList and the generator's tables, whose columns are terrainEnum's pieces in order.
/// </summary>
public enum TERRAIN_IDS
{
	CAP_LEFT = (int)terrainEnum.CLTEN,
	FLAT_TERRAIN_PLATFORM = (int)terrainEnum.PTEN,
	GAP = (int)terrainEnum.CRTEN,
	RAMP_UP = (int)terrainEnum.RAMPUP,
	RAMP_DOWN = (int)terrainEnum.RAMPDOWN,
	INVALID = (int)terrainEnum.NONE,
}

/*
 * Describes one queued terrain piece; ClearInfo resets it to the empty state that
 * RandomTerrainSpawnList treats as a free slot.
 */
using UnityEngine;

public struct RandomPieceInfo
{
		public int terrainNum;
		public int objectToSpawn;
		public Vector2 extraSpawnDist;
		
		public void ClearInfo()
		{
				// IsPieceAvailable checks for INVALID here, so a cleared slot counts as holding no
				// piece.
				terrainNum = (int) TERRAIN_IDS.INVALID;
				objectToSpawn = (int) TERRAIN_OBJECT_SPAWNED_LAST.NONE;
				extraSpawnDist = new Vector2(0f, 0f);
		}
		
}

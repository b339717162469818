using UnityEngine;

/// <summary>
/// As a struct, copies share the array but not the positions or length, so use one stored instance.
/// </summary>
public struct RandomTerrainSpawnList
{
		private RandomPieceInfo[] terrainInfos;
		private int listHeadPos;
		private int listTailPos;
		
		private int MAX_SIZE;
		private int length;
		
		public int GetLength()
		{
				return length;
		}
		
		/// <summary>
		/// Must run before any other method, since the array is null until then.
		/// </summary>
		public void StartList()
		{
				MAX_SIZE = 10;
				
				terrainInfos = new RandomPieceInfo[MAX_SIZE];
				for (int c = 0; c < MAX_SIZE; c++)
				{
						terrainInfos[c].ClearInfo();
				}
				
				listHeadPos = 0;
				listTailPos = 0;
				length = 0;
		}
		
		/// <summary>
		/// Relies on popped and unused slots being cleared, so the slot at the tail is only filled
		/// when an entry is queued.
		/// </summary>
		public bool IsPieceAvailable()
		{
				//if current tailPos terN doesn't == an empty terrain piece, yes we have a cube
				if (terrainInfos[listTailPos].terrainNum != (int) TERRAIN_IDS.INVALID)
				{
						return true;
				}
				return false;
		}
		
		
		public void Add(RandomPieceInfo newInfo)
		{
				// Once ten entries are queued, further adds are dropped with a logged error.
				if (length >= MAX_SIZE)
				{
						Debug.LogError("RandomTerrainSpawnList.Add() ERROR: array MAX_SIZE reached");
						return;
				}
				
				terrainInfos[listHeadPos].terrainNum = newInfo.terrainNum;
				terrainInfos[listHeadPos].objectToSpawn = newInfo.objectToSpawn;
				terrainInfos[listHeadPos].extraSpawnDist = newInfo.extraSpawnDist;
				
				listHeadPos++;
				//needs -1 as the listHeadPos is an index (array length != index count, index == length - 1)
				if (listHeadPos > MAX_SIZE - 1)
				{
						listHeadPos = 0;
				}
						
				length++;
		}
		
		public RandomPieceInfo Pop()
		{
				// Copies the entry before the slot is cleared, so the returned value keeps its
				// data.
				RandomPieceInfo returnInfo = terrainInfos[listTailPos];
				
				terrainInfos[listTailPos].ClearInfo();
				
				length--;
				listTailPos++;
				//needs -1 as the listTailPos is an index (array length != index count, index == length - 1)
				if (listTailPos > MAX_SIZE - 1)
				{
						listTailPos = 0;
				}
				
				return returnInfo;
		}
		
}

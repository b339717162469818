/*
 * Trigger volume that marks itself current on its first entry. It then calls OnPreCheckpoint,
 * broadcasts "OnCheckpointEvent" to the player with this object and calls the SaveGame hook.
 * ResetObject re-arms it.
 */
using UnityEngine;

public class CheckpointParentScript : MonoBehaviour 
{
	public int checkpointID;
	protected bool isCurrentCheckpoint;
	
	public virtual void OnPreCheckpoint()
	{
	}
	public virtual void OnSpawnedAt()
	{
	}
	public virtual void ResetObject()
	{
		isCurrentCheckpoint = false;
	}
	public virtual void SaveGame()
	{
	}
	public int GetID()
	{
		return checkpointID;
	}
	public bool GetIsCurrentCheckpoint()
	{
		return isCurrentCheckpoint;
	}
	void OnTriggerEnter(Collider other) 
	{
		// Any collider entering counts, not only the player; until ResetObject runs, further
		// entries do nothing.
		if (isCurrentCheckpoint == false)
		{
			OnPreCheckpoint();
			isCurrentCheckpoint = true;
			GameObject thePlayer = GameObject.FindWithTag("Player");
			thePlayer.BroadcastMessage("OnCheckpointEvent", gameObject);
			SaveGame();
		}
	}
}

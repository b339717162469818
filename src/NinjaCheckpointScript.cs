/*
 * Checkpoint that overrides both parent hooks with empty bodies, adding no behaviour.
 */
using UnityEngine;

public class NinjaCheckpointScript : CheckpointParentScript {

	public override void OnPreCheckpoint() {
	}
	
  	public override void OnSpawnedAt()
	{
		return;
	}
}

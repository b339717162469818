/*
 * Trigger volume that, on entry and unless disabled, sends KillPlayer to the player, naming itself
 * as the killer.
 */
using UnityEngine;

public class NinjaDeathTrigScript : TriggervolumeParentScript {

	public bool killPlayerOnEnter = true;

	protected override void OnEnter()
	{
		GameObject platformer = GameObject.FindWithTag("Player");
		if(killPlayerOnEnter) {
			platformer.BroadcastMessage("KillPlayer", this.gameObject);
		}
	}
}

/*
 * On pickup, sends the player its point value, converted to int, as OnPickupEvent.
 */
using UnityEngine;

public class NinjaPickupScript : PickupParentScript {

	protected override void OnPickedUp()
	{
		GameObject playerObj = GameObject.FindWithTag("Player");
		playerObj.BroadcastMessage("OnPickupEvent", (int)myPointVal);
	}
}

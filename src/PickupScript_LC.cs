using UnityEngine;

/// <summary>
/// Attack and heart pickups; a pickup with neither isMeat nor isHeart awards nothing when picked
/// up.
/// </summary>
public class PickupScript_LC : PickupParentScript
{
	public bool isMeat;
	public bool isHeart;
	public int numPlayerTouches; //variable to track player getting a chest multiple times

	void MyDestructor()
	{

	}

	//called every frame the object is active 
	public void PickupUpdate()
	{
		// Pickups more than 30 units ahead of the player stay still, and a picked-up pickup is not
		// moved here.
		if (transform.position.x > thePlayerScript.transform.position.x + 30)
		{
			return; //do not update position unless it is close to player
		}

		if (isPickedUp)
		{
			return;
		}

		// Drifts at 14% of the player's x velocity, with a floor of 2 units per second; at a
		// velocity of 50 that is 7 units per second.
		float PlayerSpeedX = thePlayer.rigidbody.velocity.x * 0.14f * Time.deltaTime;
		if (PlayerSpeedX < 2 * Time.deltaTime)
		{
			PlayerSpeedX = 2 * Time.deltaTime;
		}
		transform.position = new Vector3(transform.position.x + PlayerSpeedX, transform.position.y, transform.position.z);

	}

	public override void PlaySound()
	{
		mainScript.PlayThisSound((int)soundEnum.ATTACK_PICKUP);
	}

	public override void ResetObject()
	{
		base.ResetObject();
		numPlayerTouches = 0;
	}

	protected override void OnPickedUp()
	{
		if(isMeat)
		{
			thePlayerScript.OnPickupEvent_Meat((int)myPointVal);
		}
		else if(isHeart)
		{
			thePlayerScript.AddHealth((int)myPointVal);
		}
	}
}

/*
 * Scenery pickup (hay, corn, hut or scarecrow) that pops only when the player hits it fast enough
 * or while boosting, then awards points through the player script and plays a sound or animation
 * for its type. The bool flags choose the variant, and PlaySound tests them in the order corn,
 * hay, hut, scarecrow, so the first true flag wins.
 */
using UnityEngine;
using System.Collections;

public class AmbientPickupScript_LC : PickupParentScript 
{	
	public bool isHay, isCorn, isHut, isScarecrow;

	/// <summary>
	/// Compared strictly against the player's x velocity, so a speed of exactly 19.99 does not pop
	/// the pickup.
	/// </summary>
	public float playerSpeedNeededToPopMe = 19.99f;
	public GameObject myAnimObj;

	//Override********************************************************
	public override void PlaySound()
	{
		if(isCorn)
			BaseObjectScript.mainScript.PlayThisSound((int)soundEnum.POPCORN);
		else if(isHay)
			BaseObjectScript.mainScript.PlayThisSound((int)soundEnum.HAY);
		else if(isHut)
			StartCoroutine(PlayHutSounds() );
		else if(isScarecrow)
			BaseObjectScript.mainScript.PlayThisSound((int)soundEnum.SCARECROW);
	}

	public override void ResetObject()
	{
		base.ResetObject ();
		
		if(isScarecrow && myAnimObj)
			myAnimObj.animation.Play("scarecrow_T_Pose");
	}
	
	
	public override void PlayAnimations()
	{
		if(isScarecrow && myAnimObj)
			myAnimObj.animation.Play("scarecrowHeadPop");
	}

	IEnumerator PlayHutSounds()
	{
		BaseObjectScript.mainScript.PlayThisSound((int)soundEnum.HUT);
		// Running this as a coroutine lets PlaySound return at once while the princess sound still
		// follows the hut sound by 0.75 seconds.
		yield return new WaitForSeconds(0.75f);
		BaseObjectScript.theHudScript.PlayPrincessSound();
	}
	//***************************************************************

	
	//Override********************************************************
	protected override void OnPickedUp()
	{
		if( thePlayer.rigidbody.velocity.x > playerSpeedNeededToPopMe ||
					thePlayerScript.GetBoostTime() > 0)
		{
			SpawnPickupFX();
			// Boosting doubles the award: a myPointVal of 5 gives 10 with the flag true, and
			// otherwise 5 with false. A slow touch without boost awards nothing and shows no
			// effect.
			if(thePlayerScript.GetBoostTime() > 0)		
				BaseObjectScript.thePlayerScript.AmbientPickupEvent((int)myPointVal*2,transform.position, true);
			else
				BaseObjectScript.thePlayerScript.AmbientPickupEvent((int)myPointVal,transform.position, false);
		}
	}
	//***************************************************************
}

using UnityEngine;

public class ChestPickupScript_LC : PickupScript_LC
{
	#region Members
	public float autoMoveSpeed; //when not in use, the chest slowly drifts up and down, around the ground, this is the speed of that movement
	float flyForwardTimer;
	/// <summary>
	/// Counter, not a flag, so overlapping terrain colliders are tracked; OnTriggerExit clamps it
	/// at 0.
	/// </summary>
	int terrainOverlapCount;
	float idealHeightOffset = 4;
	Animation myAnim;

	#endregion
	
	void Awake()
	{
		// Emits one burst at spawn and turns continuous emission off.
		if ( particleEmitter != null )
			if ( particleEmitter.emit )
		{
			particleEmitter.Emit();
			particleEmitter.emit = false;
		}
		myAnim = gameObject.GetComponentInChildren<Animation>();

		//start off as deactivated
		DeactivateChest();
	}

	//called every frame while the chest's gameObject is active
	public void ChestUpdate()
	{
		if(gameObject.active)
		{
			AutoMove();
		}
		// Runs even after AutoMove, so a chest 15 units behind the player or below y = -20 returns
		// to the pool.
		if(transform.position.x < thePlayerScript.transform.position.x - 15 || transform.position.y < -20)
		{
			DeactivateChest();
		}
	}

	public override void ResetObject()
    {
		base.ResetObject();
		flyForwardTimer = 0;
		terrainOverlapCount = 0;
		numPlayerTouches = 0;
		idealHeightOffset = Random.Range(3f, 6f);
		SetAnimSpeed();
    }

	//stops updating chest, and informs random generator that there is one less chest in use
	void DeactivateChest()
	{
		theRandomGeneratorScript.ChestWasDeleted();
		gameObject.active = false;
	}

	//starts updating the chest again, and moves it to a new spot
	public void ActivateChest(Vector3 pos)
	{
		// The object is activated before ResetObject so the reset applies to a live object; the
		// position is set last so the reset cannot overwrite it.
		gameObject.active = true;
		ResetObject();
		transform.position = pos;
	}

		
	//sound made when chest is first picked up
	public override void PlaySound()
	{
		mainScript.PlayThisSound((int)soundEnum.CHEST); //chest pick up noise
	}

	//moves slowly across the ground. when picked up, accellerates along with player
	void AutoMove()
	{
		float heightVel = 0;
		float heightCorrection = 0;

		if (terrainOverlapCount > 0) //pop up if just entered terrain
		{
			heightVel = 0.075f;
		}
			
		// Height correction toward spawnHeight + idealHeightOffset is applied only while flying
		// after a kick; a resting chest moves only on x and with the terrain pop-up.
		if (transform.position.y > theObjectsControllerScript.GetSpawnHeight() + idealHeightOffset)
		{
			heightCorrection = -0.025f;
		}
		else
		{
			heightCorrection = 0.025f;
		}
			
		if (!isPickedUp)
		{
			transform.position = new Vector3(transform.position.x + (autoMoveSpeed * Time.deltaTime), transform.position.y + heightVel, transform.position.z);
		}
		else
		{
			// Flies 25% faster than the player's minimum forward speed, clamped to 10 to 60; a
			// minimum speed of 40 gives 50 units per second.
			float forwardSpeed = thePlayerScript.GetForwardSpeedMin() * 1.25f;
			forwardSpeed = Mathf.Clamp(forwardSpeed, 10, 60);
			transform.position = new Vector3(transform.position.x + (Time.deltaTime * forwardSpeed), transform.position.y + heightCorrection + heightVel, transform.position.z);

			//slowly get back to ground
			flyForwardTimer -= Time.deltaTime;
			if (flyForwardTimer < 0)
			{
				isPickedUp = false;
			} 
		}
	}

	//called when player first touches chest
	protected override void OnPickedUp()
	{
		// A kick while boosting counts as two touches, raising both chest points and the flap
		// speed.
		bool wasBoosting = false;
		if (thePlayerScript.GetBoostTime() > 0.0f)
		{
			numPlayerTouches += 2;
			wasBoosting = true;
		}
		else
		{
			numPlayerTouches++;
		}
		thePlayerScript.AddChestPoints(numPlayerTouches, transform.position, wasBoosting);

		thePlayerScript.IncrementChestsKickedInAir();
		// Kicks add time, so a chest kicked again mid-flight keeps flying for longer.
		flyForwardTimer += Random.Range(2, 2.25f); //after getting kicked, keep flying in direction of kick for this long
		SetAnimSpeed();
	}

	//make animation go faster the more that player kicks it
	void SetAnimSpeed()
	{
		if(myAnim)
		{
			if(numPlayerTouches > 0)
			{
				// Three touches give speed 1 + 3 / 3 = 2; an untouched chest flaps at half speed.
				myAnim["chestFlap"].speed = 1 + numPlayerTouches / 3.0f;
			}
			else
			{
				myAnim["chestFlap"].speed = 0.5f;
			}
		}
	}

	//called when chest enters terrain
	protected override void TriggerEnteredTerrain()
	{
		terrainOverlapCount++;
	}

	//called when chest exits terrain
	void OnTriggerExit(Collider other)
	{
        if (other.tag == "Terrain")
        {
            terrainOverlapCount--;
            if (terrainOverlapCount < 0)
            {
                terrainOverlapCount = 0;
            }
        }
	}
	
}

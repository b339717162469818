/*
 * Collectible. On its first contact with the player or the player's collision object, it calls
 * OnPickedUp, optionally spawns particles, sound and animation, and hides its meshes. ResetObject
 * makes it collectible again. Contact with a "Terrain" collider goes to an overridable hook
 * instead.
 */
using UnityEngine;

public class PickupParentScript : BaseObjectScript 
{
	public bool destroyOnPickup = false;
	public bool spawnFxOnPickup = true;
	public bool usePlayerVelocityX = true;
	public float playerVelocityPercent = .9f;
	public bool hideMeshOnPickup = true;
	public float myPointVal = 50.0f;
	
	protected bool isPickedUp;
	
	protected override void Start()
	{
		base.Start();
		if(particleEmitter && particleEmitter.emit) 
		{
		particleEmitter.Emit();
		particleEmitter.emit = false;
		}
	}
	
	protected virtual void OnPickedUp()
	{
	}

	public override void ResetObject()
	{
		isPickedUp = false;
		SetRenderMeshVisible(true);
	}

	protected virtual void SpawnPickupFX()
	{
		if(particleEmitter)
		{
			if(usePlayerVelocityX)
			{
				// Same inheritance as obstacles: particle x velocity is the player's x velocity
				// times playerVelocityPercent.
				particleEmitter.worldVelocity = new Vector3(thePlayer.rigidbody.velocity.x * playerVelocityPercent, particleEmitter.worldVelocity.y, particleEmitter.worldVelocity.z);
			}
			particleEmitter.Emit();
		}
		PlaySound();
		PlayAnimations();
	}
	
	void OnTriggerEnter(Collider other) 
	{
		// Unlike obstacles, a "PlayerCollision" contact collects without any attack-time check.
		if(other.tag == "Player" || other.tag == "PlayerCollision") 
		{
			if(isPickedUp == false)
			{
				OnPickedUp();
				if(spawnFxOnPickup == true)
				{
					SpawnPickupFX();
				}
				isPickedUp = true; 
				if(hideMeshOnPickup == true)
				{
					SetRenderMeshVisible(false);
				}
			}
			// This sits outside the isPickedUp guard, so when enabled it runs on every player
			// contact, including the first.
			if(destroyOnPickup == true)
			{
				Destroy(gameObject);
			}
		}
		if(other.tag == "Terrain") 
		{
		  TriggerEnteredTerrain();
		}
	}

	protected virtual void TriggerEnteredTerrain()
	{
	}
}

/*
 * Breakable obstacle. It breaks once when the player enters its trigger, or when the player's
 * collision object enters during an attack (GetAttackTime above zero). Breaking fires OnBreak,
 * optional particles and sound, hides or keeps its meshes and may destroy the object. ResetObject
 * makes it breakable again.
 */
using UnityEngine;

public class ObstacleParentScript : BaseObjectScript
{
	public bool destroyOnBreak = false;
	public bool spawnFxOnBreak = true;
	public bool usePlayerVelocityX = true;
	public float playerVelocityPercent = .9f;
	public bool hideMeshOnBreak = true;
	public int myPointVal = 250;
	public float damage = 1.0f;

	protected bool isBroken;
	
	protected override void Start()
	{
		base.Start();
		// An emitter left emitting continuously fires one burst and then stops, so afterwards it
		// only emits through SpawnFX.
		if(particleEmitter && particleEmitter.emit) 
		{
			particleEmitter.Emit();
			particleEmitter.emit = false;
		}
	}
	public virtual void OnBreak()
	{
	}
	public override void ResetObject()
	{
		isBroken = false;
		SetRenderMeshVisible(true);
	}
	protected virtual void SpawnFX()
	{
		if(particleEmitter)
		{
			if(usePlayerVelocityX)
			{
				// Particles inherit part of the player's horizontal speed; player x velocity 10
				// with 0.9 gives 9, while y and z keep their set values.
				particleEmitter.worldVelocity = new Vector3(thePlayer.rigidbody.velocity.x * playerVelocityPercent, particleEmitter.worldVelocity.y, particleEmitter.worldVelocity.z);
			}
			particleEmitter.Emit();
		}
		PlaySound();
	}
	void BreakMe(bool triggerBreakEvent)
	{
		// The isBroken guard makes repeated triggers no-ops until ResetObject clears it.
		if(isBroken == false)
		{
			if(triggerBreakEvent == true)
			{
				OnBreak();
			}
			if(spawnFxOnBreak == true)
			{
				SpawnFX();
			}
			SetRenderMeshVisible(!hideMeshOnBreak);
			isBroken = true;
			if(destroyOnBreak == true)
			{
				Destroy(gameObject);
			}
		}
	}
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Player" || (other.tag == "PlayerCollision" && thePlayerScript.GetAttackTime() > 0)) 
		{
			BreakMe(true);
		}
	}
}

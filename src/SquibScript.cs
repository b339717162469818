/*
 * One-shot effect object that fires on Start. It plays its audio clip at the game's volume with a
 * random pitch, starts its particle emitter (optionally carried along by the player's x speed),
 * and sends damage to every Enemy-tagged object within damageRadius.
 */
using UnityEngine;
using System;

public class SquibScript : BaseObjectScript
{
    public float lifetime = 2;

    public bool playSound = true;
    public float randomPitchAmount;

    public bool emitParticles = true;
    public bool usePlayerVelocityX;
    public float playerVelocityPercent = 0.8f;

    public float damage;
    public float damageRadius;

	private int numPlayerTouches;

	protected override void Start () 
	{
		base.Start ();
		
		if (numPlayerTouches == 0) { numPlayerTouches = 0; }
		
		ActivateSquib();
	}
	
	void MyDestructor()
	{
	}	
	
	void ActivateSquib()
	{
        if (playSound && audio && BaseObjectScript.mainScript.GetSoundEnabled())
        {
            audio.volume = BaseObjectScript.mainScript.GetSoundVolume();

            // Pitch is 1 plus or minus up to randomPitchAmount; a value of 0.1 gives a pitch from
            // 0.9 to 1.1.
            audio.pitch = 1 + UnityEngine.Random.Range(-randomPitchAmount, randomPitchAmount);
            audio.PlayOneShot(audio.clip);
        }

        if (emitParticles && particleEmitter)
        {

            if (usePlayerVelocityX)
            {
            // Only the x velocity is replaced, so a player speed of 20 at the default 0.8 gives
            // 16, while y and z keep their set values.
            particleEmitter.worldVelocity = new Vector3(
                thePlayer.rigidbody.velocity.x * playerVelocityPercent,
                particleEmitter.worldVelocity.y,
                particleEmitter.worldVelocity.z);
            }

            particleEmitter.emit = true;
        }
        if (damage > 0)
        {
            GameObject[] targets = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject target in targets)
            {
                Vector3 dist = transform.position - target.transform.position;
                // Distance is measured between object positions and must be strictly less than the
                // radius, so an enemy exactly at the radius takes no damage.
                if (dist.magnitude < damageRadius)
                {
                    target.SendMessage("TakeDamage", damage);
                }
            }
        }
    }

    void SetSoundEnabled(bool isEnabled)
    {
        playSound = isEnabled;
        audio.Stop();
    }

    void OnDrawGizmos()
    {
        if (damage > 0)
        {
            Gizmos.color = Color.yellow;
            // Draws the damage radius in the editor, only when the squib does damage.
            Gizmos.DrawSphere(transform.position, damageRadius);
        }
    }
}

/*
 * Drives a reusable chicken roller. ActivateRoller places it, resets it, picks one of two meshes
 * and turns off its collisions with other squibs and the player. RollerUpdate, called from
 * outside, keeps it flat, drives its particles and retires it once it is left behind. When the
 * player's trigger enters it, KickSquib awards points, plays effects and launches it.
 * DeactivateRoller reports the removal, stops effects and forces, and hides the object.
 */
using UnityEngine;

public class RollerSquibScript : BaseObjectScript
	{
		public GameObject meshA;
		public GameObject meshB;
		
		public bool playSound = true;
		public bool emitParticles = true;
		
		/// <summary>
		/// Grows with each kick since the last reset (1 normal, 2 boosted), and the running total
		/// is what AddChickenPoints receives, so later kicks score more.
		/// </summary>
		private int numPlayerTouches;	
		
		public float downForce;
		
		public bool usePlayerVelocityX = true;
		public float playerVelocityPercent = 0.9f;
		/// <summary>
		/// Seconds during which trigger hits are ignored after a kick; it only counts down inside
		/// RollerUpdate.
		/// </summary>
		private float justKickedTimer;
		
		/// <summary>
		/// 1 or 2 selects meshA or meshB and its sound; -1 means none is picked yet and stops
		/// RollerUpdate from retiring the object.
		/// </summary>
		public int chickenNum = -1;
		//*******************
		// Awake
		//*******************	
		
		void Awake()
		{
			// we only want 1 squib at a time, deactivate it
			if(chickenNum > 0)
				DeactivateRoller();		
		}
		
		/// <summary>
		/// Public and not a Unity message, so it runs only when something else calls it.
		/// </summary>
		public void RollerUpdate()
		{
			// lock our Z rotation
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, transform.eulerAngles.z));
						
			transform.position = new Vector3(transform.position.x, transform.position.y , 0);
						
			if(justKickedTimer > 0)
				justKickedTimer -= Time.deltaTime;

			// Only one emitter is steered, meshA first; its particles' x speed follows the player,
			// e.g. player x velocity 10 with playerVelocityPercent 0.9 gives 9, and y and z stay
			// unchanged.
			if(meshA && meshA.particleEmitter && meshA.particleEmitter.emit == true)
			{
				if(usePlayerVelocityX)
					meshA.particleEmitter.worldVelocity = new Vector3(thePlayer.rigidbody.velocity.x * playerVelocityPercent, meshA.particleEmitter.worldVelocity.y, meshA.particleEmitter.worldVelocity.z);
						
			}
			else if (meshB && meshB.particleEmitter && meshB.particleEmitter.emit == true)
			{					
				if(usePlayerVelocityX)
					meshB.particleEmitter.worldVelocity = new Vector3(thePlayer.rigidbody.velocity.x * playerVelocityPercent, meshB.particleEmitter.worldVelocity.y, meshB.particleEmitter.worldVelocity.z);
			}
						
			// With the player at x 100, a roller at x 84 is past the 85 limit and is deactivated;
			// falling below y -20 does the same.
			if(chickenNum >= 0 && (transform.position.x < thePlayerScript.transform.position.x - 15 || transform.position.y < -20))
			{
				DeactivateRoller();
				return;			
			}			
		}
		
		
		/// <summary>
		/// Clears motion and restores downForce before the base reset, then shows exactly one mesh,
		/// which fixes chickenNum for sound and particles.
		/// </summary>
		public override void ResetObject()
		{
			rigidbody.angularVelocity = new Vector3(0,0,0);
			rigidbody.velocity = new Vector3(0,0,0);
			
			// the constant force is the downForce of the roller object
			if(constantForce)
				constantForce.force = new Vector3(0, downForce, 0);
			
			base.ResetObject();
			
			// pick randomly between the different binded chickens
			if(meshA.renderer && meshB.renderer)
			{
				// Random.value above 0.5 picks meshA (chickenNum 1); otherwise meshB (chickenNum
				// 2).
				if(Random.value > 0.5f)
				{
					meshA.renderer.enabled = true;
					meshB.renderer.enabled = false;
					chickenNum = 1;
				}
				else{
					meshA.renderer.enabled = false;
					meshB.renderer.enabled = true;
					chickenNum = 2;
				}
			}	
			
			numPlayerTouches = 0;
			justKickedTimer = 0;
		}
		
		
		//*******************
		// DeActivateRoller
		// - called when squib is too far away, or when squib is created
		//*******************	
		private void DeactivateRoller()
		{
			theRandomGeneratorScript.ChickenWasDeleted();
			
			// deactivate my particles
			if(meshA && meshA.particleEmitter)
				meshA.particleEmitter.emit = false;			
			if(meshB && meshB.particleEmitter)
				meshB.particleEmitter.emit = false;

			rigidbody.velocity = new Vector3(0,0,0);
			// clear the downForce of the roller object
			if(constantForce)
				constantForce.force = new Vector3(0,0,0);
			
			// While inactive the object gets no messages such as OnTriggerEnter until
			// ActivateRoller turns it on.
			gameObject.active = false;
		}

		//*******************
		// ActivateRoller
		// - called from randomGenerator
		// - pos represents the starting position of the roller object
		//*******************	
		
		
		public void ActivateRoller(Vector3 pos)
		{
			gameObject.active = true;
			transform.position = pos;
			
			// first reset the object, then setup the object
			ResetObject();
			RollerSetup();
		
		}
		
		private void PlayFX()
		{
			// sound
			if(playSound && mainScript.GetSoundEnabled())
			{
				if(chickenNum == 1)
					mainScript.PlayThisSound((int)soundEnum.CHICKEN_A);
				else if(chickenNum == 2)
					mainScript.PlayThisSound((int)soundEnum.CHICKEN_B);
			}
			
			// particles
			if(emitParticles)
			{
				if(chickenNum == 1 && meshA && meshA.particleEmitter)
					meshA.particleEmitter.emit = true;
				else if(chickenNum == 2 && meshB && meshB.particleEmitter)
					meshB.particleEmitter.emit = true;
			}
				
		}
		
		//*******************
		// RollerSetup
		// - ignore collisions with other bodies of the same tag
		//*******************	
		
		private void RollerSetup()
		{
			// FindGameObjectsWithTag returns only active objects, so each newly activated squib
			// pairs itself with those already active.
			GameObject[] bodies = GameObject.FindGameObjectsWithTag("Squib");

			foreach(GameObject body in bodies)
			{				
				if(gameObject == body)
					continue;
					
				// collision check
				if(body.collider && collider)
					Physics.IgnoreCollision(body.collider, collider);
			}
			
			// collision check with player
			if(thePlayerScript.collider && collider)
				Physics.IgnoreCollision(thePlayerScript.collider, collider);			
			
		}
		
		//*******************
		// KickSquib
		// - called when our trigger volume is hit by the player
		// - kick's the squib away, plays some fx
		//*******************	
		
		private void KickSquib()
		{
			// not points for CC!
			if(thePlayerScript.IsCastleHit())
			{
				// A castle hit refuses the kick: no points, no effects, no cooldown, and only the
				// x part of the constant force is dropped.
				if(constantForce)
					constantForce.force = new Vector3(0, constantForce.force.y, constantForce.force.z);
				return;
			}
			
			bool hitByBoost = false;
			
			// save and award out points
			if(thePlayerScript.GetBoostTime() > 0)
			{
				// bonus points for hitting the rollers using the dash, plus we want to dash farther
				numPlayerTouches += 2;
				hitByBoost = true;
			}
			else
			{
				++numPlayerTouches;
			}
			
			//send the points out for awarding
			thePlayerScript.AddChickenPoints(numPlayerTouches, transform.position, hitByBoost);
			
			PlayFX();
			
			if(rigidbody)
			{
				// Launch speed scales with the player's minimum forward speed; with a minimum of
				// 10, a boost kick gives 17 to 19 in x and 22 to 25 in y, an attack kick 16 to 17
				// and 18 to 22, and a plain kick 14 to 16 and 9 to 12.
				float forwardSpeedMin = thePlayerScript.GetForwardSpeedMin();
				float moveVelocity;
				float jumpVelocity;
				
				if(thePlayerScript.GetBoostTime() > 0)
				{
					float varMin = forwardSpeedMin * 1.7f;
					float varMax = forwardSpeedMin * 1.9f;
					moveVelocity = Random.Range(varMin, varMax);
					jumpVelocity = Random.Range(22.0f, 25.0f);  // applied to the y velocity of the squib
				}
				else if(thePlayerScript.GetAttackTime() > 0)
				{
					float varMin = forwardSpeedMin * 1.6f;
					float varMax = forwardSpeedMin * 1.7f;
					moveVelocity = Random.Range(varMin, varMax);
					jumpVelocity = Random.Range(18.0f, 22.0f);
				}
				else
				{
					float varMin = forwardSpeedMin * 1.4f;
					float varMax = forwardSpeedMin * 1.6f;
					moveVelocity = Random.Range(varMin, varMax);
					jumpVelocity = Random.Range(9.0f, 12.0f);
				}
		
				// when we kick the squib, set velocity and torque
				rigidbody.velocity = new Vector3(moveVelocity, jumpVelocity, 0);
				// Integer arguments select the int overload, so the spin about local z is between
				// -7000 and 6999.
				rigidbody.AddRelativeTorque(Vector3.forward * Random.Range(-7000, 7000));
			}			
			
			// if kicked, set the timer for ignoring trigger hits for a moment
			justKickedTimer = 0.3f;
			
		}

		
		//*******************
		// OnTriggerEnter
		// - decides whether or not the player is hitting our trigger volume
		// - NOTE: there is no OnTriggerStay function
		//*******************	
		void OnTriggerEnter(Collider other) 
		{
			// The 0.3 second cooldown set in KickSquib blocks repeat triggers from the same
			// contact.
			if(other.tag == "PlayerCollision" && justKickedTimer <= 0)
				KickSquib();

		}	
	}

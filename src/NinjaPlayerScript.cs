/*
 * Runner-style player that moves right at no less than a set speed and jumps by flipping the
 * global Physics.gravity. A Fire1 press flips gravity if the player has touched something since
 * the last boost and jumpTimer has run out; otherwise the press is buffered and retried each
 * frame. Collisions re-arm the flip, and leaving a surface gives a vertical kick along the current
 * gravity. On death the player is hidden for a second, then RestartGame resets pickups, score,
 * gravity and position.
 */
using UnityEngine;
using System.Collections;

public class NinjaPlayerScript : PlayerParentScript {

	public GameObject deathFX;
	private bool bAutoJumpEnabled;
	private float autoJumpCounter;
	private float jumpSpeed = 20.0f;
	private float forwardSpeedMin = 15.0f;
	private float autoJumpCounterMax = 0.07f;
	private bool bCanSwitchGravity;
	
	protected override void Start() {
		base.Start();
	}
	
	protected override void Update() {
		base.Update();
		if(!isDead) {
			// A buffered press retries every frame until the flip succeeds or 0.07 s pass (about
			// four frames at 60 fps); the retry passes false, so it never re-arms its own buffer.
			if(bAutoJumpEnabled) {
				autoJumpCounter -= Time.deltaTime;
				if(autoJumpCounter <= 0.0f) {
					bAutoJumpEnabled = false;
				}
				SwitchGravity(false);
			}
			
			if (Input.GetButtonDown("Fire1") == true) {
				SwitchGravity(true);
			}
		}
		
		GiveForwardBoost();
		// Zeroes z so the player stays on the z = 0 plane.
		transform.position += new Vector3(0, 0, -transform.position.z);
	}
	
	private void SwitchGravity(bool canAutoJump)
	{
		// Collisions set bCanSwitchGravity and GiveJumpBoost clears it, so each flip needs a fresh
		// contact.
		if(bCanSwitchGravity && jumpTimer <= 0.0f) 
		{
			// Physics.gravity is global, so this flips gravity for every rigidbody in the scene.
			Physics.gravity = -Physics.gravity;
			// The boost follows the flip so it pushes toward the new gravity, e.g. gravity
			// (0,-9.81,0) becomes (0,9.81,0) and y velocity becomes +20.
			GiveJumpBoost();
			jumpTimer = jumpTimerMax;
			bAutoJumpEnabled = false;
		}
		else if(canAutoJump)
		{
			bAutoJumpEnabled = true;
			autoJumpCounter = autoJumpCounterMax;
		}
	}
	
	private void ResetGravity()
	{
		// Flips only when gravity points up, so repeated calls leave it pointing down.
		if(Physics.gravity.y > 0.0f) 
		{
			Physics.gravity = -Physics.gravity;
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == "Death") {
			KillPlayer(collision.gameObject);
		}
		// Any contact, Death included, re-arms the flip and stops the player; GiveForwardBoost
		// restores x speed on the next Update.
		bCanSwitchGravity = true;
		rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
	}
	
	void OnCollisionStay(Collision collision) {
		if(collision.gameObject.tag != "Death") {
			bCanSwitchGravity = true;
		}
	}
	
	void OnCollisionExit(Collision collision) {
		// While jumpTimer runs after a flip, gravity is kept, so leaving the floor does not undo
		// the jump.
		if(jumpTimer <= 0.0f)
		{
			ResetGravity();	
		}		
		GiveJumpBoost();
	}
	
	private void GiveJumpBoost() {
		if(!isDead) {
			if(Physics.gravity.y > 0.0f) {
				rigidbody.velocity = new Vector3(rigidbody.velocity.x, jumpSpeed, rigidbody.velocity.z);
			}
			else {
				rigidbody.velocity = new Vector3(rigidbody.velocity.x, -jumpSpeed, rigidbody.velocity.z);
			}
			rigidbody.WakeUp();
			
			bCanSwitchGravity = false;
		}
	}
	
	private void GiveForwardBoost()
	{
		if(!isDead) {
			// Raises only a slow x speed, e.g. 10 becomes 15 but 18 stays 18.
			if(rigidbody.velocity.x < forwardSpeedMin) {
				rigidbody.velocity = new Vector3(forwardSpeedMin, rigidbody.velocity.y, rigidbody.velocity.z);
			}
		}
	}
	
	public void CheatLeft()
	{
		// Assumes currentCheckpoint is set and has a NinjaCheckpointScript. The checkpoint with ID
		// one lower goes to OnCheckpointEvent, then the kill makes RestartGame respawn the player
		// at currentCheckpoint.
		NinjaCheckpointScript current = currentCheckpoint.GetComponent<NinjaCheckpointScript>();
		int currentID = current.GetID();
		GameObject[] checkpoints = GameObject.FindGameObjectsWithTag("Checkpoint");
		foreach(GameObject obj in checkpoints) {
			NinjaCheckpointScript checkpoint = obj.GetComponent<NinjaCheckpointScript>();
			if(checkpoint && checkpoint.GetID() == currentID - 1) {
				OnCheckpointEvent(obj);
				KillPlayer(currentCheckpoint);
			}
		}
	}
	
	public void CheatRight()
	{
		// Same as CheatLeft, but looks for the ID one higher.
		NinjaCheckpointScript current = currentCheckpoint.GetComponent<NinjaCheckpointScript>();
		int currentID = current.GetID();
		GameObject[] checkpoints = GameObject.FindGameObjectsWithTag("Checkpoint");
		foreach(GameObject obj in checkpoints) {
			NinjaCheckpointScript checkpoint = obj.GetComponent<NinjaCheckpointScript>();
			if(checkpoint && checkpoint.GetID() == currentID + 1) {
				OnCheckpointEvent(obj);
				KillPlayer(currentCheckpoint);
			}
		}
	}
	
	public override void KillPlayer(int damageType)
	{
		// The isDead guard stops a second hit during the death delay from counting another death;
		// the GameObject overload has no such guard.
		if(!isDead) KillPlayer(gameObject);
	}
	
	//On collision with death object, tell the hud we were dead
	// delay a few moments, then reset the game
    public void KillPlayer(GameObject obj)
    {
		StartCoroutine(DoKillPlayerStuff(obj));
    }
	
	IEnumerator DoKillPlayerStuff(GameObject obj)
	{
		// For the one-second delay, isDead blocks input, both boosts and the int overload of
		// KillPlayer.
		isDead = true;
		// turn off renderer
		Renderer[] renderers = this.gameObject.GetComponentsInChildren<Renderer>();
    	foreach (Renderer rend in renderers) {
        	rend.enabled = false;
    	}
		
		// Turn off collisions on player
		rigidbody.detectCollisions = false;
		rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
		
		// kill player stuff
		numDeaths += 1;
		SendLoseMessageToHUD();
		PlayDeathFX();
		// The coroutine resumes after one second of scaled game time.
		yield return new WaitForSeconds(1.0f);
		RestartGame();
		
		// set visible again
		rigidbody.detectCollisions = true;
		renderers = this.gameObject.GetComponentsInChildren<Renderer>();
    	foreach (Renderer rend in renderers) {
        	rend.enabled = true;
    	}                          
		// Cleared last, after RestartGame has moved the player, so control returns only at the
		// respawn point.
		isDead = false;
	}
	
	public override void RestartGame()
	{
		Debug.Log("RestartGame", this.gameObject);
		
		GameObject[] pickups = GameObject.FindGameObjectsWithTag("Pickup");
		foreach(GameObject obj in pickups)
		{
			obj.SendMessage("ResetObject");
		}
		
		// Points gained since SAVE_score was last stored are lost.
		score = SAVE_score;
		
		ResetGravity();
		
		if(currentCheckpoint) {
			// Spawns 0.25 above the checkpoint, with z forced to 0.
			transform.position = new Vector3(currentCheckpoint.transform.position.x,  currentCheckpoint.transform.position.y + 0.25f, 0.0f); 
		}
		else {
			transform.position = new Vector3(2.0f, 0.0f, 0.0f);
		}
		
		// Drops any buffered jump press so it cannot fire at respawn.
		bAutoJumpEnabled = false;
	}
	
	private void PlayDeathFX()
	{
		// Each death spawns a fresh deathFX copy where the player died.
		GameObject newobj = (GameObject) Instantiate(deathFX);
		newobj.transform.position = transform.position;
	}
}

/*
 * Runs a side-scrolling runner's player each frame. Touch, arrow-key and joystick input is turned
 * into four-state press values that drive jumps, glides, fall caps and attacks on the rigidbody,
 * while the horizontal velocity is forced to forwardSpeedMin, which slowly ramps up. Update counts
 * down the timers attackTime, boostTime, justDamagedTime and smashComboTime, and DamagePlayer,
 * OnObstacleHit, Attack and the scoring methods read them for damage protection, boosts and
 * combos. Terrain collisions keep the isOnGround count and refill jumps, and a castle hit slows
 * the player and starts the countdown to LevelFinished. On death the level either ends or restarts
 * through RestartGame, CleanGame, SetPlayerStats and ResetObjects.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript_LC : PlayerParentScript {
	/// <summary>
	/// Press state stored as an int in isJumpPressed and isMeatPressed. NEWLYDOWN lasts a single
	/// frame, because Update turns it back into NONE at the start of the next frame unless input
	/// sets it again.
	/// </summary>
	public enum INPUT
	{
		NONE,
		NEWLYDOWN,
		HELD,
		NEWLYUP,
		MAXOPTIONS
	}
	
	public GameObject deathGenericFX;
	public GameObject deathTerrainFX;
	public GameObject headRollerFX;
	public GameObject attackCollisionObj;
	
	/// <summary>
	/// Jump press state. It comes from the lower three quarters of the left screen half, or, when
	/// IsXperiaOpen is true, from the up and down arrows and joystick buttons 1 and 3.
	/// </summary>
	private int isJumpPressed;
	/// <summary>
	/// Attack press state. It comes from the lower right screen half, or from the left and right
	/// arrows and joystick buttons 0 and 2. NEWLYDOWN calls Attack.
	/// </summary>
	private int isMeatPressed;
	
	/// <summary>
	/// Upward velocity at a full jumpMeter. Jump scales it by the fraction of the meter that is
	/// left.
	/// </summary>
	private float jumpSpeed = 16.0f;
	/// <summary>
	/// Set to jumpMeterMax on each jump and drained by deltaTime every frame, and Jump keeps
	/// running while it is positive. For example, 0.3 s after a press with max 0.6, Jump sets
	/// vertical velocity to 16 * 0.3/0.6 = 8. Releasing the button sets it to 0.
	/// </summary>
	private float jumpMeter = 0.0f;
	private float jumpMeterMax = 0.6f;
	/// <summary>
	/// Floor for vertical velocity. While jump is held the floor is 0.75 of this value (-11.25),
	/// which gives a slower glide than the free-fall cap of -15.
	/// </summary>
	private float fallSpeedMax = -15;
	
	/// <summary>
	/// forwardSpeedMin / forwardSpeedMax, recomputed each Update. It drives trot animation speed,
	/// distance points, trail widths and music speed. For example, 20/40 gives 0.5.
	/// </summary>
	private float speedFraction = 0;
	
	/// <summary>
	/// Value forwardSpeedMin takes after RestartGame.
	/// </summary>
	private float startingSpeed = 1;
	/// <summary>
	/// Horizontal velocity written to the rigidbody by KeepForwardSpeed every live frame. Update
	/// raises it over time and clamps it to forwardSpeedMax, while hits, castle contact and death
	/// lower it.
	/// </summary>
	private float forwardSpeedMin = 1.0f;
	private float forwardSpeedMax = 40;
	
	/// <summary>
	/// Seconds since last leaving terrain. It resets to 0 on each frame spent grounded.
	/// </summary>
	private float inAirTimer = 0.0f;
	/// <summary>
	/// X position up to which whole units of distance have been counted. It advances by at most 1
	/// per frame.
	/// </summary>
	private float distanceTracker = 0;
	
	/// <summary>
	/// Boost charges spent by Attack and refilled by OnPickupEvent_Meat up to numBoostPowerMax.
	/// Both values are replaced from the HUD in SetPlayerStats.
	/// </summary>
	private int numBoostPower = 0;
	private int numBoostPowerMax = 3;
	/// <summary>
	/// Positive while an attack or boost is active, and a positive value blocks damage. Update
	/// lowers it to a floor of -1.
	/// </summary>
	private float attackTime = 0;
	/// <summary>
	/// Positive for boostTimeMax seconds after BoostPlayer. While it is positive the attack
	/// collision object is on and damage is blocked. It floors at -1 like attackTime.
	/// </summary>
	private float boostTime = 0;
	private float boostTimeMax = 1.25f;
	/// <summary>
	/// Set by BoostPlayer and cleared by a new jump or CleanGame. Together with boostTime above
	/// 0.25 it keeps Jump lifting for the first second of a boost.
	/// </summary>
	private bool isboosting = false;
	/// <summary>
	/// Set by a plain attack. On the first frame where vertical velocity is below 1, Update calls
	/// Jump for a small 0.5 lift, and Jump then clears this flag.
	/// </summary>
	private bool needAttackBoost = false;
	/// <summary>
	/// Grace period of 0.5 s after damage. While it is positive, unprotected hits deal no damage
	/// and smashes add no combo.
	/// </summary>
	private float justDamagedTime = 0;
	
	/// <summary>
	/// Set by OnCastleHit and cleared in CleanGame. While it is true, jump and attack input is
	/// ignored, speed build-up stops and the player decelerates toward the level end.
	/// </summary>
	protected bool castleHit = false;
	public bool IsCastleHit() { return castleHit; }
	
	/// <summary>
	/// Only counted down while castleHit is true. LevelFinished runs once it drops below zero.
	/// </summary>
	private float endLevelTimer = 999;
	public float GetEndLevelTimer() { return endLevelTimer; }
	private float endLevelTimerMax = 999;
	public float GetEndLevelTimerMax() { return endLevelTimerMax; }
	
	/// <summary>
	/// Only stored and returned by the accessors below.
	/// </summary>
	private int currentCastleNum = 0;
	
	public GameObject fireEmitterObj;
	public GameObject dustEmitterObj;
	public GameObject attackEmitterObj;
	public GameObject boostAttackEmitterObj;
	public GameObject boostTrailEmitterObj;
	public GameObject trailEmitterObj;
	/// <summary>
	/// Cached in Start from the public objects above. Update, ComputeTrail and CleanGame use them,
	/// so Start must run first.
	/// </summary>
	private ParticleEmitter myFireEmitter;
	private ParticleEmitter myDustEmitter;
	private ParticleEmitter myAttackEmitter;
	private ParticleEmitter myBoostAttackEmitter;
	private TrailRenderer myBoostTrailEmitter;
	private TrailRenderer myTrailEmitter;
	
	public GameObject knightAnimObj;
	public GameObject horseAnimObj;
	
	/// <summary>
	/// Trail start widths reached at speedFraction 1.
	/// </summary>
	private float playerTrailWidthMax = 1.25f;
	private float boostTrailWidthMax = 3.0f;
	
	/// <summary>
	/// Lifetime stats loaded from PlayerPrefs in Start, saved in LevelFinished and checked in
	/// AwardStatAchievements. chestsKickedInAir is only per airtime: terrain contact or leaving
	/// terrain resets it.
	/// </summary>
	private int totalDistanceRun = 0;
	private int chickensKicked = 0;
	private int treasuresLooted = 0;
	private int rocksSmashed = 0;
	private int chestsKickedInAir = 0;
	
	/// <summary>
	/// Refilled to smashComboTimeMax on each smash. When it runs out, numCombos drops to 0, so
	/// consecutive smashes within 5 s multiply points.
	/// </summary>
	private float smashComboTime = 0;
	private float smashComboTimeMax = 5;
	private int numCombos = 0;
	
	public AudioClip jumpAudioClip;
	public AudioClip attackAudioClip;
	public AudioClip boostAudioClip;
	
	/// <summary>
	/// The Clean methods only destroy objects whose x is beyond startPos. cleanDist is how far
	/// behind the player an object must lie before the non-reset path removes it.
	/// </summary>
	private int startPos = 60;
	private int cleanDist = 15;
	
	public int GetNumSmashCombos() { return numCombos; }
	public float GetSmashComboTime() { return smashComboTime; }
	
	public float GetInAirTime() { return inAirTimer; }
	public float GetAttackTime() { return attackTime; }
	public float GetBoostTime() { return boostTime; }
	
	public int GetNumBoostPower() { return numBoostPower; }
	public int GetNumBoostPowerMax() { return numBoostPowerMax; }
	
	public float GetJumpSpeed() { return jumpSpeed; }
	public float GetJumpMeterMax() { return jumpMeterMax; }
	public float GetFallSpeedMax() { return fallSpeedMax; }
	public float GetForwardSpeedMin() { return forwardSpeedMin; }
	public float GetForwardSpeedMax() { return forwardSpeedMax; }
	
	public void SetJumpSpeed(float value) { jumpSpeed = value; }
	public void SetJumpMeterMax(float value) { jumpMeterMax = value; }
	public void SetFallSpeedMax(float value) { fallSpeedMax = value; }
	public void SetForwardSpeedMin(float value) { forwardSpeedMin = value; }
	
	public int GetCastleNum() { return currentCastleNum; }
	public void SetCastleNum(int num) { currentCastleNum = num; }
	
	/// <summary>
	/// Counts only while isOnGround is 0. The award fires when the count reaches exactly 7, so
	/// further chests in the same airtime do not award it again.
	/// </summary>
	public void IncrementChestsKickedInAir()
	{
		if (isOnGround == 0)
		{
			chestsKickedInAir++;
			if (chestsKickedInAir == 7)
				BaseObjectScript.theAchievementScript.AwardAchievement((int)awardEnum.CHESTS_LOOTED_IN_AIR_7);
		}
	}
	
	/// <summary>
	/// Whether each screen half had input last frame. This lets a Stationary touch with no earlier
	/// contact count as a new press.
	/// </summary>
	private bool leftScreenIsBeingTouched = false;
	private bool rightScreenIsBeingTouched = false;
	
	// Use this for initialization
	override protected void Start () {
		base.Start();
		
		{//Player
			// Two jumps allow a double jump. This health is replaced by SetPlayerStats below.
			numJumpsMax = 2;
			health = 3;
		}
		
		{//fx setup
			// Emitters are enabled but not emitting until gameplay sets emit. The boost trail
			// stays off until a boost.
			myFireEmitter = fireEmitterObj.GetComponent<ParticleEmitter>();
			myFireEmitter.emit = false;
			myFireEmitter.enabled = true;
			myDustEmitter = dustEmitterObj.GetComponent<ParticleEmitter>();
			myDustEmitter.emit = false;
			myDustEmitter.enabled = true;
			myAttackEmitter = attackEmitterObj.GetComponent<ParticleEmitter>();
			myAttackEmitter.emit = false;
			myAttackEmitter.enabled = true;
			myBoostAttackEmitter = boostAttackEmitterObj.GetComponent<ParticleEmitter>();
			myBoostAttackEmitter.emit = false;
			myBoostAttackEmitter.enabled = true;
			myBoostTrailEmitter = boostTrailEmitterObj.GetComponent<TrailRenderer>();
			myBoostTrailEmitter.enabled = false;
			myTrailEmitter = trailEmitterObj.GetComponent<TrailRenderer>();
			myTrailEmitter.enabled = true;
		}
		
		{//gameplay stuff
			// Starting trot speed. Update overwrites it every frame from speedFraction.
			knightAnimObj.animation["knightTrot"].speed = 0.5f;
			
			BaseObjectScript.theCameraScript.PlayerSpawnedDoSetup();
			
			SetPlayerStats();
			
			if (isJumpPressed == -1)
			{
			}
			
			if (isMeatPressed == -1)
			{
			}
		}
			
		{
			// PlayerPrefs.GetInt returns 0 for a key that was never saved, so a first run starts
			// all stats at zero.
			totalDistanceRun = PlayerPrefs.GetInt("totalDistanceRun");
			chickensKicked = PlayerPrefs.GetInt("chickensKicked");
			treasuresLooted = PlayerPrefs.GetInt("treasuresLooted");
			rocksSmashed = PlayerPrefs.GetInt("rocksSmashed");
		}
	}
	
	// Update is called once per frame
	override protected void Update () {
		// Only MAIN_GAME runs the player; any other state freezes input, physics overrides,
		// timers and scoring for this frame.
		if (BaseObjectScript.mainScript.gameState != (int)GAMESTATE.MAIN_GAME)
			return;
		
		base.Update();
		
		if (!isDead)
		{
			// Can go negative. Only a positive value is tested below.
			jumpMeter -= Time.deltaTime;
			
			// A press from last frame is cleared before input is read again, so one press fires a
			// jump or attack exactly once.
			if (isJumpPressed == (int)INPUT.NEWLYDOWN)
				isJumpPressed = (int)INPUT.NONE;
			if (isMeatPressed == (int)INPUT.NEWLYDOWN)
				isMeatPressed = (int)INPUT.NONE;
			
			{//touch controls
				bool newLeft = false;
				bool newRight = false;
			    // Touches in the lower three quarters of the left half drive jump, and those of
			    // the right half drive attack. Touches in the top quarter skip both via the
			    // continue statements and reach the pause check. A touch exactly at half width
			    // matches neither half.
			    foreach (Touch touch in Input.touches) {
		        	if (touch.position.x < Screen.width * 0.5f)
		        	{
						if (touch.position.y < Screen.height *0.75f)
						{
			        		//left side
							if (touch.phase == TouchPhase.Began ||
								(!leftScreenIsBeingTouched && touch.phase == TouchPhase.Stationary))
							{
				            	// Began, or a Stationary touch when the left half had no input
				            	// last frame, counts as a fresh press.
				            	isJumpPressed = (int)INPUT.NEWLYDOWN;
							}
							else if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
							{
								isJumpPressed = (int)INPUT.HELD;
							}
							else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							{
								isJumpPressed = (int)INPUT.NEWLYUP;
							}
							// Set for every phase, Ended included, so the half stays flagged as
							// touched for the frame its touch ends.
							newLeft = true;
							continue;
						}
		        	}
					if (touch.position.x > Screen.width * 0.5f)
					{
						if (touch.position.y < Screen.height * 0.75f)
						{
				      		//right side
							if (touch.phase == TouchPhase.Began ||
								(!rightScreenIsBeingTouched && touch.phase == TouchPhase.Stationary))
							{
				            	isMeatPressed = (int)INPUT.NEWLYDOWN;
							}
				 			else if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
							{
								isMeatPressed = (int)INPUT.HELD;
							}
							else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
							{
								isMeatPressed = (int)INPUT.NEWLYUP;
							}
							newRight = true;
							continue;
						}
					}
					
					if (BaseObjectScript.mainScript.gameState == (int)GAMESTATE.MAIN_GAME)
					{
			        	// Pause zone: the leftmost tenth of the width in the top quarter of the
			        	// height, on a touch's Began phase only.
			        	if (touch.position.x < Screen.width * 0.1)
			        	{
							if (touch.position.y > Screen.height * 0.75 && touch.phase == TouchPhase.Began)
							{
				        		//pause
								BaseObjectScript.theHudScript.SetGamePaused(true);
							}
						}
			        }
				}
				
				if (BaseObjectScript.theHudScript.IsXperiaOpen())
				{
					// GetKeyDown is tested before GetKey because GetKey is also true on the frame
					// a key goes down. Key results overwrite any touch result for the same frame.
					if (Input.GetKeyDown("joystick button 1")||Input.GetKeyDown("joystick button 3")||Input.GetKeyDown(KeyCode.UpArrow)||Input.GetKeyDown(KeyCode.DownArrow))
					{
						isJumpPressed = (int)INPUT.NEWLYDOWN;
						newLeft = true;
					}
					else if (Input.GetKey("joystick button 1")||Input.GetKey("joystick button 3")||Input.GetKey(KeyCode.UpArrow)||Input.GetKey(KeyCode.DownArrow))
					{
						isJumpPressed = (int)INPUT.HELD;
						newLeft = true;
					}
					else if (Input.GetKeyUp("joystick button 1")||Input.GetKeyUp("joystick button 3")||Input.GetKeyUp(KeyCode.UpArrow)||Input.GetKeyUp(KeyCode.DownArrow))
					{
						isJumpPressed = (int)INPUT.NEWLYUP;
						newLeft = true;
					}
					
					if (Input.GetKeyDown(KeyCode.LeftArrow)||Input.GetKeyDown("joystick button 0")||Input.GetKeyDown(KeyCode.RightArrow)||Input.GetKeyDown("joystick button 2"))
					{
						isMeatPressed = (int)INPUT.NEWLYDOWN;
						newRight = true;
					}
					else if (Input.GetKey(KeyCode.LeftArrow)||Input.GetKey("joystick button 0")||Input.GetKey(KeyCode.RightArrow)||Input.GetKey("joystick button 2"))
					{
						isMeatPressed = (int)INPUT.HELD;
						newRight = true;
					}
					else if (Input.GetKeyUp(KeyCode.LeftArrow)||Input.GetKeyUp("joystick button 0")||Input.GetKeyUp(KeyCode.RightArrow)||Input.GetKeyUp("joystick button 2"))
					{
						isMeatPressed = (int)INPUT.NEWLYUP;
						newRight = true;
					}
				}
				
				// Stored for the next frame's fresh-press test on Stationary touches.
				leftScreenIsBeingTouched = newLeft;
				rightScreenIsBeingTouched = newRight;
			}
			
			bool isJumpHeld = false;
			// Any left-side hold outside the castle sets isJumpHeld, which Jump only uses to
			// hide the jump button.
			if (!IsCastleHit() && leftScreenIsBeingTouched )
				isJumpHeld = true;
			
			//jump
			if (numJumpsLeft > 0 && isJumpPressed == (int)INPUT.NEWLYDOWN && !IsCastleHit())
			{
				// The pointer is tested against a top-left square whose side is a tenth of the
				// screen width. A press there pauses the game and skips the jump.
				bool pauseTouched = false;
				if (BaseObjectScript.mainScript.gameState == (int)GAMESTATE.MAIN_GAME)
					if (Input.mousePosition.x < Screen.width * 0.1f)
						if (Input.mousePosition.y > (Screen.height - Screen.width * 0.1f))
						{
							BaseObjectScript.theHudScript.SetGamePaused(true);
							pauseTouched = true;
						}
					
				if (!pauseTouched && numJumpsLeft > 0)
				{
					// A new jump ends boost lift, refills the meter and uses up one jump.
					isboosting = false;
					jumpMeter = jumpMeterMax;
					numJumpsLeft--;
					if (BaseObjectScript.mainScript.GetSoundEnabled())
					{
						// With numJumpsMax 2, the first jump leaves 1 and plays at pitch 1. The
						// second leaves 0 and plays at pitch 1.2.
						if (numJumpsLeft >= 1)
						{
							audio.pitch = 1;
						}
						else
						{
							audio.pitch = 1.2f;
						}
						
						audio.PlayOneShot(jumpAudioClip);
					}
				}
			}
			else if (isJumpPressed == (int)INPUT.NEWLYUP && !IsCastleHit())
			{
				// Releasing early empties the meter, so a short tap gives a short jump.
				jumpMeter = 0;
			}
			// Jump runs while the meter is positive, during a boost's first second (boostTime
			// falls from 1.25 past 0.25), or on the frame after an attack when vertical velocity
			// is below 1. Otherwise the fall caps below apply.
			if (jumpMeter > 0 || ((isboosting && boostTime > 0.25f) || (needAttackBoost && rigidbody.velocity.y < 1)))
			{
				Jump(isJumpHeld);
			}
			else if (isJumpPressed == (int)INPUT.HELD)
			{
				if (rigidbody.velocity.y < fallSpeedMax * 0.75f)
				{
					rigidbody.velocity = new Vector3(rigidbody.velocity.x, fallSpeedMax * 0.75f, rigidbody.velocity.z);
				}
			}
			else
			{
				if (rigidbody.velocity.y < fallSpeedMax)
				{
					rigidbody.velocity = new Vector3(rigidbody.velocity.x, fallSpeedMax, rigidbody.velocity.z);
				}
			}
			
			//attack
			if (isMeatPressed == (int)INPUT.NEWLYDOWN && !IsCastleHit())
			{
				Attack();
			}
			
			//keep forward speed
			KeepForwardSpeed();
			
			{//animations
				// Priority order: attack or boost first, then the grounded trot, then the first
				// jump, and the double-jump animation once no jumps remain.
				if (boostTime > 0 || attackTime > 0)
				{
					knightAnimObj.animation.CrossFade("knightAttack", 0.25f);
					horseAnimObj.animation.CrossFade("HorseAttack", 0.25f);
				}
				else if (isOnGround > 0)
				{
					knightAnimObj.animation.CrossFade("knightTrot", 0.5f);
					horseAnimObj.animation.CrossFade("HorseTrot", 0.5f);
				}
				else if (numJumpsLeft > 0)
				{
					knightAnimObj.animation.CrossFade("KnightJump", 0.2f);
					horseAnimObj.animation.CrossFade("HorseJump", 0.2f);
				}
				else
				{
					knightAnimObj.animation.CrossFade("KnightDoubleJ", 0.3f);
					horseAnimObj.animation.CrossFade("HorseDoubleJ", 0.3f);
				}
			}
			
			//max speed until end of level
			speedFraction = forwardSpeedMin / forwardSpeedMax;
			
			// speedFraction above was taken before this frame's speed changes, so every user of it
			// this frame sees the previous speed.
			if (castleHit == true)
			{
				//scroll out
				if (forwardSpeedMin > 0)
				{
					// Decelerates at 100 units per second, so 30 reaches 0 in 0.3 s. The value may
					// dip below zero for one frame before the else branch sets it to 0.
					forwardSpeedMin -= Time.deltaTime * 100;
				}
				else
				{
					forwardSpeedMin = 0;
				}
				
				//finish game
				endLevelTimer -= Time.deltaTime;
				if (endLevelTimer < 0)
				{
					forwardSpeedMin = 0;
					LevelFinished();
				}
				
				// Overrides the x velocity KeepForwardSpeed set earlier this frame with the
				// decelerated value.
				rigidbody.velocity = new Vector3(forwardSpeedMin, rigidbody.velocity.y, rigidbody.velocity.z);
			}
			
			if (isOnGround > 0)
			{
				// Landing after more than 12 seconds airborne awards PLAYER_IN_AIR_12.
				if (inAirTimer > 12)
					BaseObjectScript.theAchievementScript.AwardAchievement((int)awardEnum.PLAYER_IN_AIR_12);
				inAirTimer = 0;
			}
			else
			{
				inAirTimer += Time.deltaTime;
			}
			
			//speed buildup
			if (castleHit == false)
			{
				// Speed stops building for the first 0.1 s of a plain attack (0.6 down to 0.5). A
				// boost sets attackTime to 1.25 but keeps building because boostTime exceeds 0.5.
				// Rates per second fall with speed: below 10 it gains 6, so going from 1 to 10
				// takes 1.5 s, while between 35 and 40 it gains only 0.1.
				if (attackTime <= 0.5f || boostTime > 0.5f)
				{
					float catchupMult = 0.5f;
					if (forwardSpeedMin < 10)
						catchupMult = 6;
					else if (forwardSpeedMin < 15)
						catchupMult = 2.5f;
					else if (forwardSpeedMin < 20)
						catchupMult = 1.1f;
					else if (forwardSpeedMin < 25)
						catchupMult = 0.7f;
					else if (forwardSpeedMin < 30)
						catchupMult = 0.4f;
					else if (forwardSpeedMin < 35)
						catchupMult = 0.25f;
					else if (forwardSpeedMin < 40)
						catchupMult = 0.1f;
					forwardSpeedMin += Time.deltaTime * catchupMult;
				}
			}
			
			//limit max speed
			if (forwardSpeedMin > forwardSpeedMax)
			{
				forwardSpeedMin = forwardSpeedMax;
			}
			
			//Run speed
			if (IsCastleHit())
			{
				// After a castle hit, the trot can slow to 0.25 as speed falls. Otherwise it never
				// drops below 1. For example, speedFraction 0.5 gives 1.75.
				knightAnimObj.animation["knightTrot"].speed = Mathf.Clamp(speedFraction * 3.5f, 0.25f, 3.0f);
				horseAnimObj.animation["HorseTrot"].speed = Mathf.Clamp(speedFraction * 3.5f, 0.25f, 3.0f);
			}
			else
			{
				knightAnimObj.animation["knightTrot"].speed = Mathf.Clamp(speedFraction * 3.5f, 1, 3.0f);
				horseAnimObj.animation["HorseTrot"].speed = Mathf.Clamp(speedFraction * 3.5f, 1, 3.0f);
			}
			
			//distance score
			float distDiff = transform.position.x - distanceTracker;
			// At most one unit is counted per frame, so distance run faster than that is caught up
			// over later frames. Points are speedFraction * 20, truncated: 0.5 gives 10 per unit,
			// and anything below 0.05 gives 0.
			if (distDiff > 1)
			{
				totalDistanceRun += 1;
				distanceTracker += 1;
				
				// Long-jump and endless chicken, chest and destruction objectives get no distance
				// points.
				if (BaseObjectScript.theHudScript.GetCurrentScoringType()!=(int)objectiveEnum.ENDLESS_CHESTS && 
					BaseObjectScript.theHudScript.GetCurrentScoringType()!=(int)objectiveEnum.ENDLESS_CHICKENS &&
					BaseObjectScript.theHudScript.GetCurrentScoringType()!=(int)objectiveEnum.ENDLESS_DESTRUCTION &&
					BaseObjectScript.theHudScript.GetCurrentScoringType()!=(int)objectiveEnum.LONGJUMP )
				{
					IncreaseScore((int)(speedFraction * 20));
				}
			}
		}
		
		//attack check
		{
			// Runs even while dead, where the death check pins each timer to -1 at once. Values
			// stay within -1 and their last start value.
			if (attackTime > -1)
			{
				attackTime -= Time.deltaTime;
				if (isDead == true || attackTime <= -1.0f)
				{
					attackTime = -1;
				}
				
				// The attack emitter stops when 0.3 s remain, so a 0.6 s plain attack shows
				// particles for its first 0.3 s.
				if (isDead || attackTime <= 0.3f )
				{
					myAttackEmitter.emit = false;
				}
			}
			if (boostTime > -1)
			{
				boostTime -= Time.deltaTime;
				if (isDead == true  || boostTime <= -1.0f)
				{
					boostTime = -1;
				}
				
				if (isDead || boostTime <= 0.3f )
				{
					myBoostAttackEmitter.emit = false;
				}
				
				if (isDead || boostTime <= 0.0f )
				{
					myBoostTrailEmitter.enabled = false;
				}
				
				// The collision object is on while boostTime is positive and off once it is
				// negative. At exactly 0 neither branch changes it.
				if (boostTime > 0 && attackCollisionObj.active == false)
				{
					attackCollisionObj.active = true;
				}
				else if (boostTime < 0 && attackCollisionObj.active == true)
				{
					attackCollisionObj.active = false;
				}
			}
			
			//justDamagedTime check
			if (justDamagedTime > 0)
			{
				justDamagedTime -= Time.deltaTime;
				if (isDead || justDamagedTime <= 0.0f)
				{
					justDamagedTime = 0;
				}
			}
			
			//smashComboTime check
			if (smashComboTime > 0)
			{
				// When the combo window expires, the multiplier chain used by AddSmashPoints
				// restarts.
				smashComboTime -= Time.deltaTime;
				if (smashComboTime < 0)
				{
					smashComboTime = 0;
					numCombos = 0;
				}
			}
		}
		
		// Runs every frame, alive or dead, so emitters stop once isDead is set.
		ComputeTrail();
		
		if (!BaseObjectScript.theHudScript.IsOnLevelFinishedScreen())
		{
			BaseObjectScript.mainScript.SetMusicSpeed(speedFraction);
		}
		// Zeroes z each frame to keep the player on the play plane.
		transform.position += new Vector3(0, 0, -transform.position.z);
	}
	
	public bool IsJumpAvailable()
	{
		if (numJumpsLeft > 0)
			return true;
		return false;
	}
	
	/// <summary>
	/// Checks the same two cases as Attack: a boost charge with boostTime at most 0.1, or no attack
	/// or boost running. Attack's boost threshold is 0.2.
	/// </summary>
	public bool IsAttackAvailable()
	{			
		if (numBoostPower >= 1 && boostTime <= 0.1)
			return true;
		if (boostTime <= 0 && attackTime <= 0 )
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Sets vertical velocity rather than adding to it. Boost lift and attack lift use a fixed 0.5.
	/// Otherwise the value scales with the meter left: 0.15 of 0.6 gives 16 * 0.25 = 4.
	/// </summary>
	private void Jump(bool isJumpHeld)
	{
		float jumpValue;
		if ((isboosting && boostTime > 0.25f) || needAttackBoost)
		{
			jumpValue = 0.5f;
		}
		else
		{
			jumpValue = jumpSpeed * (jumpMeter/jumpMeterMax);
		}
		// Cleared here so the attack lift applies for a single call.
		needAttackBoost = false;
		
		Vector3 currentVel = rigidbody.velocity;
		rigidbody.velocity = new Vector3(currentVel.x, jumpValue, currentVel.z);
		if (isJumpHeld)
			BaseObjectScript.theHudScript.SetJumpButtonVisible(false);
	}
	
	/// <summary>
	/// Spends a boost charge if one is held and any current boost has at most 0.2 s left. Otherwise
	/// it starts a plain attack if neither timer is running. The attack button is hidden and icons
	/// refreshed even when neither branch fires.
	/// </summary>
	private void Attack()
	{
		if (numBoostPower >= 1 && boostTime <= 0.2f)
		{
			numBoostPower -= 1;
			
			BoostPlayer();
		}
		else if (boostTime <= 0 && attackTime <= 0)
		{
			// A plain attack lasts 0.6 s, blocks damage meanwhile and requests the small attack
			// lift.
			attackTime = 0.6f;
			needAttackBoost = true;
			myAttackEmitter.emit = true;
			if (BaseObjectScript.mainScript.GetSoundEnabled())
				audio.PlayOneShot(attackAudioClip);
		}
		BaseObjectScript.theHudScript.UpdateAttackIcons();
		BaseObjectScript.theHudScript.SetAttackButtonVisible(false);
	}
	
	private void BoostPlayer()
	{
		// The sound is skipped if a boost started within the last 0.125 s (boostTime above 1.125),
		// for example on chained AutoBoost triggers.
		if (boostTime < boostTimeMax*0.9f)
		{
			if (BaseObjectScript.mainScript.GetSoundEnabled())
				audio.PlayOneShot(boostAudioClip);
		}
		// Guarantees at least one jump left, so a mid-air boost allows another jump.
		if (numJumpsLeft < 1)
			numJumpsLeft = 1;
		boostTime = boostTimeMax;
		// attackTime matches boostTime, so a boost also counts as an attack for damage protection
		// and animation.
		attackTime = boostTime;
		isboosting = true;
		myBoostAttackEmitter.emit = true;
		forwardSpeedMin += 3.0f;
	}

	/// <summary>
	/// Only the x component is replaced, so gravity and jump velocity still act on y.
	/// </summary>
	private void KeepForwardSpeed()
	{
		if (isDead == false)
			rigidbody.velocity = new Vector3(forwardSpeedMin, rigidbody.velocity.y, rigidbody.velocity.z);
	}
	
	/// <summary>
	/// An unprotected hit cuts speed to 60%, so 30 becomes 18, and breaks the smash combo.
	/// DamagePlayer is still called and applies its own protection checks, where damage above 9
	/// gets through anyway.
	/// </summary>
	public void OnObstacleHit(int damage)
	{
		if (isDead == false)
		{
			if (boostTime <= 0 && attackTime <= 0 && justDamagedTime <= 0)
			{
				forwardSpeedMin *= 0.6f;
				if (forwardSpeedMin < 0) forwardSpeedMin = 0;
				rigidbody.velocity = new Vector3(forwardSpeedMin, rigidbody.velocity.y, rigidbody.velocity.z);
				smashComboTime = 0;
				numCombos = 0;
			}
			DamagePlayer(damage, 0);
		}
	}
	
	/// <summary>
	/// castleHit is set even if the player is already dead. When alive, the end timer starts at
	/// timerAmount and speed drops by 5, floored at 0.
	/// </summary>
	public void OnCastleHit(float timerAmount)
	{
		castleHit = true;
		if (isDead == false)
		{
			endLevelTimerMax = timerAmount;
			endLevelTimer = timerAmount;
			
			forwardSpeedMin -= 5;
			if (forwardSpeedMin < 0) forwardSpeedMin = 0;
			rigidbody.velocity = new Vector3(forwardSpeedMin, rigidbody.velocity.y, rigidbody.velocity.z);
			
			BaseObjectScript.mainScript.StartFadingOutCurrentMusic();
		}
	}
	
	private void ComputeTrail()
	{
		// Fire shows only on the ground above speed 30. Its particles inherit 90% of forward speed
		// so they trail at the player's pace.
		if (isDead == false && isOnGround > 0 && forwardSpeedMin > 30)
		{
			myFireEmitter.emit = true;
			myFireEmitter.worldVelocity = new Vector3(forwardSpeedMin*0.9f, 1, 0);
		}
		else
		{
			if (isDead == false && isOnGround > 0 && rigidbody.velocity.x > 20)
			{
				myFireEmitter.emit = false;
			}
			else
				myFireEmitter.emit = false;
		}
		
		// Dust shows on the ground above speed 10.
		if (isDead == false && isOnGround > 0 && forwardSpeedMin > 10)
		{
			myDustEmitter.emit = true;
			myDustEmitter.worldVelocity = new Vector3(forwardSpeedMin*0.9f, 1, 0);
		}
		else
			myDustEmitter.emit = false;
		
		if (isDead == false && boostTime > 0.0f)
		{
			{
				myBoostTrailEmitter.enabled = true;
				
				float widthMult = 1.0f;
				if (boostTime > 1)
				{
					widthMult = 1.0f/boostTime;
				}
				// The final multiplier is boostTime / 0.5 below 0.5 and 1 otherwise, so the trail
				// narrows during the last half second: 0.25 gives half width.
				if (boostTime < 0.5)
				{
					widthMult = boostTime/0.5f;
				}
				else
				{
					widthMult = 1;
				}
				myBoostTrailEmitter.startWidth= speedFraction * boostTrailWidthMax * widthMult;
				myBoostTrailEmitter.endWidth = myBoostTrailEmitter.startWidth*0.5f;
			}
		}
		
		// For example, speedFraction 0.5 gives a start width of 0.625 and an end width of 0.15625.
		myTrailEmitter.startWidth = speedFraction * playerTrailWidthMax;
		myTrailEmitter.endWidth = myTrailEmitter.startWidth*0.25f;
	}
	
	private void OnTriggerEnter(Collider other)
	{
  		// An AutoBoost trigger boosts without spending a charge, but is ignored after a castle
  		// hit.
  		if (other.tag == "AutoBoost")
		{
			if (castleHit == false)
			{
				BoostPlayer();
			}
		}
 	}
	
	private void OnCollisionEnter(Collision collision)
	{
		// Tag TerrainDeath kills with terrain death effects (type 2).
		if (collision.gameObject.tag == "TerrainDeath")
		{
			KillPlayer(2);
			chestsKickedInAir = 0;
		}
		else if (collision.gameObject.tag == "Terrain")
		{
			// Counts overlapping terrain contacts, so leaving one piece while touching another
			// keeps the player grounded. Any contact refills jumps.
			isOnGround += 1;
			numJumpsLeft = numJumpsMax;
			chestsKickedInAir = 0;
		}
	}
	
	private void OnCollisionExit(Collision collision)
	{
		if (collision.gameObject.tag == "Terrain")
		{
			isOnGround -= 1;
			// Floored so an exit without a matching enter cannot leave the count negative.
			if (isOnGround < 0)
				isOnGround = 0;
			chestsKickedInAir = 0;
		}
	}
	
	public void CheatLeft()
	{
		// Needs currentCheckpoint to carry NinjaCheckpointScript. Every checkpoint with the
		// previous ID is passed to OnCheckpointEvent, then the player is killed so it respawns
		// there. With no match, the player still dies.
		NinjaCheckpointScript current = currentCheckpoint.GetComponent<NinjaCheckpointScript>();
		int currentID = current.GetID();

		GameObject[] checkpoints = GameObject.FindGameObjectsWithTag("Checkpoint");
		foreach (GameObject obj in checkpoints)
		{
			NinjaCheckpointScript script = obj.GetComponent<NinjaCheckpointScript>();
			if (script != null && script.GetID() == currentID-1)
			{
				OnCheckpointEvent(obj);
			}
		}
		
		KillPlayer(0);
	}
	
	public void CheatRight()
	{
		// Same as CheatLeft, but it targets the checkpoint whose ID is one higher.
		NinjaCheckpointScript current = currentCheckpoint.GetComponent<NinjaCheckpointScript>();
		int currentID = current.GetID();

		GameObject[] checkpoints = GameObject.FindGameObjectsWithTag("Checkpoint");
		foreach (GameObject obj in checkpoints)
		{
			NinjaCheckpointScript script = obj.GetComponent<NinjaCheckpointScript>();
			if (script != null && script.GetID() == currentID+1)
			{
				OnCheckpointEvent(obj);
			}
		}
		
		KillPlayer(0);
	}
	
	public void DamagePlayer(int damage, int damageType)
	{
		// Damage above 9 ignores attack, boost and grace protection. Otherwise damage needs all
		// three timers expired and a positive amount. For example, health 3 and damage 1 leaves 2
		// with effects and 0.5 s of grace, while damage 10 during a boost still applies.
		if (damage > 9 || 
			(boostTime <= 0 && attackTime <= 0 && justDamagedTime <= 0 && damage > 0))
		{
			health -= damage;
			justDamagedTime = 0.5f;
			BaseObjectScript.theHudScript.EnableDamageOverlay();
			
			if (health <= 0)
			{
				KillPlayer(damageType);
			}
			else
			{
				PlayDamageFX(damageType);
			}
		}
		
		BaseObjectScript.theHudScript.UpdateHealthIcons();
	}
	
	/*
	damageType: 0.generic, 2.terrain
	*/
	override public void KillPlayer(int damageType)
	{
		// The isDead guard keeps repeated kills from starting more coroutines. Challenge levels
		// end after 2.5 s, and others restart after 2.5 s.
		if (!isDead)
		{
			PrepPlayerForDeath(damageType);
			
			if (BaseObjectScript.theHudScript.IsChallengeLevelActive())
			{
				StartCoroutine(WaitThenEndLevel());
			}
			else
			{
				StartCoroutine(WaitThenRestartLevel());
			}
		}
	}
	
	void LevelFinished()
	{
		// Switches state and notifies the HUD, then awards achievements before the stats are
		// written to PlayerPrefs.
		BaseObjectScript.mainScript.GoToState((int)GAMESTATE.MAIN_MENU);
		BaseObjectScript.theHudScript.LevelFinished();
		AwardStatAchievements();
		SavePlayerStats();
	}
	
	void AwardStatAchievements()
	{
		// Thresholds are tested against lifetime totals, and these totals include the current run.
		if (totalDistanceRun >= 84390)
			BaseObjectScript.theAchievementScript.AwardAchievement((int)awardEnum.PLAYER_MARATHON_RUN);
		if (chickensKicked > 5000)
			BaseObjectScript.theAchievementScript.AwardAchievement((int)awardEnum.CHICKEN_PUNTS_5000);
		if (treasuresLooted > 4000)
			BaseObjectScript.theAchievementScript.AwardAchievement((int)awardEnum.TREASURE_LOOTS_4000);
		if (rocksSmashed > 3000)
			BaseObjectScript.theAchievementScript.AwardAchievement((int)awardEnum.ROCKS_SMASHED_3000);
	}
	
	void SavePlayerStats()
	{
		PlayerPrefs.SetInt("totalDistanceRun", totalDistanceRun);
		PlayerPrefs.SetInt("chickensKicked", chickensKicked);
		PlayerPrefs.SetInt("treasuresLooted", treasuresLooted);
		PlayerPrefs.SetInt("rocksSmashed", rocksSmashed);
	}
	
	IEnumerator WaitThenEndLevel()
	{
		yield return new WaitForSeconds(2.5f);
		LevelFinished();
		// isDead is cleared only after LevelFinished has run.
		isDead = false;
	}
	
	IEnumerator WaitThenRestartLevel()
	{
		yield return new WaitForSeconds(2.50f);
		RestartGame();
	}
	
	private void PrepPlayerForDeath(int damageType)
	{
		// isDead is set before PlayDamageFX so the rolling head spawns. The velocity is zeroed
		// only afterward, so the head inherits 70% of the pre-death velocity.
		isDead = true;
		health = 0;
		PlayDamageFX(damageType);
		
		SetRenderMeshVisible(false);
		// With collisions and gravity off and speed zero, the hidden body stays in place until
		// RestartGame turns physics back on.
		rigidbody.detectCollisions = false;
		rigidbody.useGravity = false;
		rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
		forwardSpeedMin = 0;
		
		numDeaths += 1;
		
		SendLoseMessageToHUD();
	}
	
	/// <summary>
	/// Resets run state and effects, then places the player 0.25 above the current checkpoint, or
	/// at (2, 1, 0) without one. It leaves gravity, collisions and forward speed off, and
	/// RestartGame restores them after calling it.
	/// </summary>
	public void CleanGame()
	{
		{//player setup
			isDead = false;
			castleHit = false;
			
			distanceTracker = 0;
			
			isOnGround = 0;
			
			isboosting = false;
			myDustEmitter.emit = false;
			myFireEmitter.emit = false;
			myAttackEmitter.emit = false;
			myBoostTrailEmitter.enabled = false;
			
			boostTime = 0;
			attackTime = 0;
			needAttackBoost = false;
			justDamagedTime = 0;
			
			jumpMeter = 0;
			isJumpPressed = (int)INPUT.NONE;
			isMeatPressed = (int)INPUT.NONE;
			
			rigidbody.velocity = new Vector3(0.0f, 0.0f, 0.0f);
			
			endLevelTimer = 99999;
			endLevelTimerMax = 99999;
			
			chestsKickedInAir = 0;
			
			smashComboTime = 0;
			numCombos = 0;
		}
		
		if (currentCheckpoint)
		{
			transform.position = new Vector3(
					currentCheckpoint.transform.position.x,
					currentCheckpoint.transform.position.y+0.25f,
					0);
		}
		else
		{
			transform.position = new Vector3(
					2,
					1,
					0);
		}
	}
	
	override public void RestartGame()
	{
		// Order matters: the base restart, then CleanGame, then score restored from SAVE_score,
		// then physics and visibility back on, stats reloaded and spawned objects cleared.
		base.RestartGame();
		Debug.Log("RestartGame", gameObject);
		
		CleanGame();
		
		{//hud setup
			score = SAVE_score;
			BaseObjectScript.theHudScript.UpdateScore();
			BaseObjectScript.theHudScript.SendMessage("SetBonusObjectiveInfoActive");
		}
		
		{//player setup
			rigidbody.useGravity = true;
			rigidbody.detectCollisions = true;
			
			forwardSpeedMin = startingSpeed;
			SetRenderMeshVisible(true);
			BaseObjectScript.theCameraScript.ResetToDefaultCam();
			
			SetPlayerStats();
		}
		
		ResetObjects();
	}
	
	/// <summary>
	/// Health and boost limits and starting values come from the HUD, and the HUD icons are
	/// refreshed to match.
	/// </summary>
	private void SetPlayerStats()
	{
		healthMax = BaseObjectScript.theHudScript.ComputeMaxHealth();
		health = BaseObjectScript.theHudScript.ComputeStartingHealth();
		
		numBoostPowerMax = BaseObjectScript.theHudScript.ComputeMaxBoost();
		numBoostPower = BaseObjectScript.theHudScript.ComputeStartingBoost();
		
		BaseObjectScript.theHudScript.UpdateHealthIcons();
		BaseObjectScript.theHudScript.UpdateAttackIcons();
	}
	
	private void ResetObjects()
	{
		// Each cleaner runs with isReset true, which removes spawned objects beyond startPos
		// before the objects controller resets.
		CleanRandomLevelGenerator(true);
		CleanTerrain(true);
		CleanObstacleDamage(true);
		CleanPickup(true);
		CleanEnvironment(true);
		CleanSquib(true);
		CleanCastle(true);
		
		BaseObjectScript.theObjectsControllerScript.ResetObjects();
	}
	
	private void CleanTerrain(bool isReset)
	{
		GameObject[] terrain = GameObject.FindGameObjectsWithTag("Terrain");
		foreach (GameObject obj in terrain)
		{
			// On reset, every piece beyond startPos goes. Otherwise a piece must also be more than
			// cleanDist + 5 (20) behind the player: with the player at x 200, pieces between 60
			// and 180 are destroyed.
			if (isReset && obj.transform.position.x > startPos)
				Destroy(obj);
			else if (obj.transform.position.x > startPos &&
				obj.transform.position.x < transform.position.x - cleanDist-5)
			{
				Destroy(obj);
			}
		}
	}
	
	private void CleanObstacleDamage(bool isReset)
	{
		GameObject[] obstacles = GameObject.FindGameObjectsWithTag("ObstacleDamage");
		foreach (GameObject obj in obstacles)
		{
			// Objects with these exact names are never destroyed. Instantiated copies get a
			// "(Clone)" suffix in Unity, so they do not match.
			if (obj.name == "spiketrapA" || obj.name == "spiketrapB" || obj.name == "rockA" || obj.name == "rockB")
			{
			}
			else if (isReset && obj.transform.position.x > startPos)
				Destroy(obj);
			else if (obj.transform.position.x > startPos &&
				obj.transform.position.x < transform.position.x - cleanDist)
			{
				Destroy(obj);
			}
		}
	}
	
	private void CleanPickup(bool isReset)
	{
		GameObject[] pickup = GameObject.FindGameObjectsWithTag("Pickup");
		foreach (GameObject obj in pickup)
		{
			// Objects with these exact names are kept. Any other pickup gets MyDestructor, which
			// needs no receiver, before Destroy.
			if (obj.name == "haystackA" || obj.name == "haystackB" || obj.name == "hayFX" ||
				obj.name == "heartPickup" || obj.name == "attackPickup" ||
				obj.name == "cornA" || obj.name == "cornFX" ||
				obj.name == "hutA" || obj.name == "hutFX" ||
				obj.name == "scarecrowA" || obj.name == "scarecrowFX")
			{
			}
			else if (isReset && obj.transform.position.x > startPos)
			{
				obj.SendMessage("MyDestructor", SendMessageOptions.DontRequireReceiver);
				Destroy(obj);
			}
			else if (obj.transform.position.x > startPos &&
				obj.transform.position.x < transform.position.x - cleanDist)
			{
				obj.SendMessage("MyDestructor", SendMessageOptions.DontRequireReceiver);
				Destroy(obj);
			}
		}
	}
	
	private void CleanEnvironment(bool isReset)
	{
		GameObject[] environment = GameObject.FindGameObjectsWithTag("Environment");
		foreach (GameObject obj in environment)
		{
			// These named scenery objects are kept. Other environment objects follow the startPos
			// and cleanDist rules.
			if (obj.name == "barnA" ||
				obj.name == "bush1" ||
				obj.name == "bush2" ||
				obj.name == "bush3" ||
				obj.name == "bush4" ||
				obj.name == "grass1" ||
				obj.name == "grass2" ||
				obj.name == "grass3" ||
				obj.name == "grass4")
			{
			}
			else if (isReset && obj.transform.position.x > startPos)
				Destroy(obj);
			else if (obj.transform.position.x > startPos &&
				obj.transform.position.x < transform.position.x - cleanDist)
			{
				Destroy(obj);
			}
		}
	}
	
	private void CleanCastle(bool isReset)
	{
		// On reset, every castle is destroyed regardless of position.
		if (isReset)
		{
			GameObject[] castles = GameObject.FindGameObjectsWithTag("Castle");
			foreach (GameObject obj in castles)
			{
				Destroy(obj);
			}
		}
	}
	
	private void CleanSquib(bool isReset)
	{
		GameObject[] squibs = GameObject.FindGameObjectsWithTag("Squib");
		foreach (GameObject obj in squibs)
		{
			if (isReset && obj.transform.position.x > startPos)
				Destroy(obj);
			else if (obj.transform.position.x > startPos &&
				obj.transform.position.x < transform.position.x - cleanDist)
			{
				Destroy(obj);
			}
		}
	}
	
	private void CleanRandomLevelGenerator(bool isReset)
	{
		if (isReset)
			BaseObjectScript.theRandomGeneratorScript.ResetObject();
	}
	
	IEnumerator CleanObjects()
	{
		yield return new WaitForSeconds(0.5f);
	}
	
	public void AddHealth(int amount)
	{
		// Clamped to healthMax, so overflowing pickups are lost.
		health += amount;
		if (health > healthMax)
		{
			health = healthMax;
		}
		BaseObjectScript.theHudScript.UpdateHealthIcons();
	}
	
	public void OnPickupEvent_Meat(int amount)
	{
		// Clamped to numBoostPowerMax.
		numBoostPower += amount;
		if (numBoostPower >= numBoostPowerMax)
		{
			numBoostPower = numBoostPowerMax;
		}
		BaseObjectScript.theHudScript.UpdateAttackIcons();
	}
	
	private void PlayDamageFX(int damageType)
	{
		GameObject obj;
		// Type 2 uses the terrain effect. Types 0, 1 and any other value use the generic effect.
		if (damageType == 1)
		{
			obj = (GameObject)Instantiate(deathGenericFX);
		}
		else if (damageType == 2)
		{
			obj = (GameObject)Instantiate(deathTerrainFX);
		}
		else
		{
			obj = (GameObject)Instantiate(deathGenericFX);
		}
		
		obj.transform.position = transform.position;
		
		// Only on death, a head prop is thrown with 70% of the body's velocity and a random spin.
		// The integer Random.Range excludes 1500 itself.
		if (isDead)
		{
			obj = (GameObject)Instantiate(headRollerFX);
			obj.transform.position = transform.position;
			obj.rigidbody.velocity = rigidbody.velocity*0.7f;
			
			obj.rigidbody.AddRelativeTorque(Vector3.forward * Random.Range(-1500, 1500));
		}
	}
	
	public void AmbientPickupEvent(int amount, Vector3 objPos, bool useSpecialFloatingScore)
	{
		if (isDead)
			return;
		
		// No score in the endless chicken, endless destruction or long-jump objectives.
		if (BaseObjectScript.theHudScript.GetCurrentScoringType()==(int)objectiveEnum.ENDLESS_CHICKENS)
			return;
		if (BaseObjectScript.theHudScript.GetCurrentScoringType()==(int)objectiveEnum.ENDLESS_DESTRUCTION)
			return;
		if (BaseObjectScript.theHudScript.GetCurrentScoringType()==(int)objectiveEnum.LONGJUMP)
			return;
		
		// The world position is projected to screen by the game camera and back into HUD world
		// space, so the text appears over the object. It then floats toward a random point up and
		// to the right.
		Vector3 screenPos = BaseObjectScript.theCameraScript.camGameObj.camera.WorldToScreenPoint(objPos);
		screenPos = BaseObjectScript.theCameraScript.hudCamGameObj.camera.ScreenToWorldPoint(screenPos);
		BaseObjectScript.theHudScript.AddFloatingText("" + amount, screenPos, 0, 1);
		
		screenPos.x += Random.Range(-0.5f, 2);
		screenPos.y += Random.Range(3f, 5f);
		BaseObjectScript.theHudScript.SetLastFloatingTextMoveTo(screenPos, 1.0f);
		if (useSpecialFloatingScore)
			BaseObjectScript.theHudScript.SetLastFloatingTextGradients(Color.red, Color.white);
		else
			BaseObjectScript.theHudScript.SetLastFloatingTextGradients(Color.yellow, Color.yellow);
		
		IncreaseScore(amount);
	}
	
	public void AddChestPoints(int numPlayerTouches, Vector3 objPos, bool useSpecialFloatingScore)
	{
		if (isDead)
			return;
		
		// The stat counts even when no points go to an objective.
		treasuresLooted++;
		
		// 25 points per touch, with touches capped at 50, so at most 1250. Points go to the bonus
		// score only in the CHESTS objective.
		numPlayerTouches = Mathf.Clamp(numPlayerTouches, 0, 50);
		int amount = numPlayerTouches * 25;
		if (BaseObjectScript.theHudScript.GetCurrentScoringType()==(int)objectiveEnum.CHESTS)
		{
			SetBonusScore( GetBonusScore() + amount );
			BaseObjectScript.theHudScript.ShowBonusObjectiveProgress();
		}
		IncreaseScore(amount);
		
		Vector3 screenPos = BaseObjectScript.theCameraScript.camGameObj.camera.WorldToScreenPoint(objPos);
		screenPos = BaseObjectScript.theCameraScript.hudCamGameObj.camera.ScreenToWorldPoint(screenPos);
		BaseObjectScript.theHudScript.AddFloatingText("" + amount, screenPos, 0, 1);
		
		screenPos.x += Random.Range(-0.5f, 2);
		screenPos.y += Random.Range(3f, 5f);
		BaseObjectScript.theHudScript.SetLastFloatingTextMoveTo(screenPos, 1.0f);
		if (useSpecialFloatingScore)
			BaseObjectScript.theHudScript.SetLastFloatingTextGradients(Color.red, Color.white);
		else
			BaseObjectScript.theHudScript.SetLastFloatingTextGradients(Color.yellow, Color.yellow);
	}
	
	public void AddChickenPoints(int numPlayerTouches, Vector3 objPos, bool useSpecialFloatingScore)
	{
		if (isDead)
			return;
		
		// The stat counts before any scoring choice.
		chickensKicked++;
		
		// 15 points per touch, with touches capped at 50, so at most 750. Points go to the bonus
		// score only in the CHICKENS objective.
		numPlayerTouches = Mathf.Clamp(numPlayerTouches, 0, 50);
		int amount = numPlayerTouches * 15;
		if (BaseObjectScript.theHudScript.GetCurrentScoringType()==(int)objectiveEnum.CHICKENS)
		{
			SetBonusScore( GetBonusScore() + amount );
			BaseObjectScript.theHudScript.ShowBonusObjectiveProgress();
		}
		IncreaseScore(amount);
		
		Vector3 screenPos = BaseObjectScript.theCameraScript.camGameObj.camera.WorldToScreenPoint(objPos);
		screenPos = BaseObjectScript.theCameraScript.hudCamGameObj.camera.ScreenToWorldPoint(screenPos);
		BaseObjectScript.theHudScript.AddFloatingText("" + amount, screenPos, 0, 1);
		
		screenPos.x += Random.Range(-0.5f, 2);
		screenPos.y += Random.Range(3f, 5f);
		BaseObjectScript.theHudScript.SetLastFloatingTextMoveTo(screenPos, 1.0f);
		if (useSpecialFloatingScore)
			BaseObjectScript.theHudScript.SetLastFloatingTextGradients(Color.red, Color.white);
		else
			BaseObjectScript.theHudScript.SetLastFloatingTextGradients(Color.yellow, Color.yellow);
	}
	
	public void AddSmashPoints(int amount, Vector3 objPos)
	{
		if (isDead)
			return;
		
		if (BaseObjectScript.theHudScript.GetCurrentScoringType()==(int)objectiveEnum.ENDLESS_CHESTS)
			return;
		if (BaseObjectScript.theHudScript.GetCurrentScoringType()==(int)objectiveEnum.ENDLESS_CHICKENS)
			return;
		
		bool gradientSpecial = false;
		// No combo growth during the damage grace period. A smash while boosting adds 2 and shows
		// the red gradient.
		if (justDamagedTime <= 0)
		{
			if (BaseObjectScript.thePlayerScript.GetBoostTime() > 0)
			{
				numCombos += 2;
				gradientSpecial = true;
			}
			else
				numCombos += 1;
		}
		// The multiplier stays within 0 to 50.
		numCombos = Mathf.Clamp(numCombos, 0, 50);
		
		rocksSmashed++;
		
		smashComboTime = smashComboTimeMax;
		
		// For example, amount 10 on the third plain smash in a chain gives 30. A smash during
		// grace with no chain gives 0.
		int totalAmount = amount * numCombos;
		if (BaseObjectScript.theHudScript.GetCurrentScoringType()==(int)objectiveEnum.DESTRUCTION)
		{
			SetBonusScore( GetBonusScore() + totalAmount );
			BaseObjectScript.theHudScript.ShowBonusObjectiveProgress();
		}
		IncreaseScore(totalAmount);
		
		Vector3 screenPos = BaseObjectScript.theCameraScript.camGameObj.camera.WorldToScreenPoint(objPos);
		screenPos = BaseObjectScript.theCameraScript.hudCamGameObj.camera.ScreenToWorldPoint(screenPos);
		BaseObjectScript.theHudScript.AddFloatingText("" + totalAmount, screenPos, 0, 1);
		
		screenPos.x += Random.Range(-0.5f, 2);
		screenPos.y += Random.Range(3f, 5f);
		BaseObjectScript.theHudScript.SetLastFloatingTextMoveTo(screenPos, 1.0f);
		if (gradientSpecial)
			BaseObjectScript.theHudScript.SetLastFloatingTextGradients(Color.red, Color.white);
		else
			BaseObjectScript.theHudScript.SetLastFloatingTextGradients(Color.yellow, Color.yellow);
	}
	
	private void IncreaseScore(int amount)
	{
		// Every score change goes through here so the HUD display stays in step.
		score += amount;
		BaseObjectScript.theHudScript.UpdateScore();
	}
	
	private void DEBUG_SpeedUp()
	{
		// Adds 5 to forward speed and clamps it to forwardSpeedMax.
		forwardSpeedMin += 5;
		if (forwardSpeedMin > forwardSpeedMax)
		{
			forwardSpeedMin = forwardSpeedMax;
		}
	}
	
	private void DEBUG_SlowDown()
	{
		// Cuts speed by 20%. It also lowers the current x velocity at once if that velocity is
		// higher.
		forwardSpeedMin *= 0.8f;
		if (forwardSpeedMin < 0)
		{
			forwardSpeedMin = 0;
		}
		if (rigidbody.velocity.x > forwardSpeedMin)
			rigidbody.velocity = new Vector3(forwardSpeedMin, rigidbody.velocity.y, rigidbody.velocity.z);
	}
}

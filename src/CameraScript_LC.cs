/*
 * Follow camera for a side-scrolling runner. Each LateUpdate it keeps the player at fixed x and y
 * offsets, moves the main camera's dolly and eases its field of view with speed, and scrolls two
 * background cameras and a skybox camera at different rates for parallax. PlayerSpawnedDoSetup
 * must run first to capture the offsets from the scene layout. During a castle hit, zoom and lift
 * effects driven by the player's end-level timer take over from the usual follow. SetXDistance and
 * SetOrthographicSize only set targets, and UpdateXDistance and UpdateOrthographicSize then move
 * toward them by a fixed step each frame.
 */
using UnityEngine;

public class CameraScript_LC : CameraParentScript 
{
	public GameObject dollyGameObj;
	public GameObject camGameObj;
	public GameObject bgCamGameObj;
	public GameObject bgCamGameObj_B;
	public GameObject hudCamGameObj;
	public GameObject textMeshesCamGameObj;

	protected Camera cam;
	private float xOffset;
	private float xTargetDistance, xDistanceDelta; 
	private float yOffset, yPosAvg;
	private float zStartingVal;

	private float targetOrthographicSize, orthoDelta;

	public GameObject skyboxCam;

	private float MIN_FOV_VAL = 20;

	private float extraY;
	private float groundYPos;

	void Awake()
	{
	}

	protected override void Start()
	{
		base.Start ();
		
		BaseObjectScript.theHudScript.ComputeHUDSpacing();
		SetCamerasEnabled(true);
	}

	protected virtual void LateUpdate()
	{
		// Running in LateUpdate means this reads the player's position after this frame's
		// movement. The order matters: UpdateYDistance writes the camera's y before the x
		// assignments below, and those assignments keep that y.
		if(thePlayer && !thePlayerScript.isDead && theHudScript)
		{
			UpdateFOV();
			
			UpdateYDistance();
			
			UpdateZDistance();
			
			UpdateXDistance();
			
			UpdateOrthographicSize();
			
			if(BaseObjectScript.thePlayerScript.IsCastleHit() )
			{
				if(BaseObjectScript.thePlayerScript.GetCastleNum() == 1 || 
              BaseObjectScript.thePlayerScript.GetCastleNum() == 2)
				{
					// Ranges from 0 when the end-level timer equals its max to -4 when it reaches
					// 0. At half the max, the camera sits 2 units toward negative x from its
					// normal offset.
					float xZoomAmount = -4*	(1 - BaseObjectScript.thePlayerScript.GetEndLevelTimer() /
					                         			BaseObjectScript.thePlayerScript.GetEndLevelTimerMax() );
					
					transform.position = new Vector3(
						thePlayer.transform.position.x + xOffset + xZoomAmount,
						transform.position.y, transform.position.z);
				}
				else
				{					
					transform.position = new Vector3(
						thePlayer.transform.position.x + xOffset,
						transform.position.y, transform.position.z);
				}
			}
			else
			{
				transform.position = new Vector3(
				thePlayer.transform.position.x + xOffset,
				transform.position.y, transform.position.z);
			}
			
			//background parallax
			Vector3 newBGCamLocPos = bgCamGameObj.transform.localPosition;
			// The near layer moves by the player's full x travel this frame. Its height follows
			// 60% of the player's y, plus up to 100 units as the pause fraction rises to 1.
			newBGCamLocPos = new Vector3(newBGCamLocPos.x + 	(thePlayer.rigidbody.velocity.x*Time.deltaTime*1.0f),	
												(thePlayer.transform.position.y*0.6f)	+100*theHudScript.pauseFraction,
												newBGCamLocPos.z);
			
			// The layer is wrapped back by 800 once it passes -25, so its x keeps looping.
			// PlayerSpawnedDoSetup starts it between -600 and -1.
			if(newBGCamLocPos.x > -25)
				bgCamGameObj.transform.localPosition = new Vector3(newBGCamLocPos.x -800,
																	newBGCamLocPos.y,
																	newBGCamLocPos.z);
			else
				bgCamGameObj.transform.localPosition = newBGCamLocPos;		

			newBGCamLocPos = bgCamGameObj_B.transform.localPosition;
			// The far layer moves at 40% of the player's speed and 20% of the player's height, and
			// wraps by 700 at 0, so it drifts more slowly than the near layer.
			newBGCamLocPos = new Vector3(newBGCamLocPos.x + 	(thePlayer.rigidbody.velocity.x*Time.deltaTime*0.4f),	
												thePlayer.transform.position.y*0.2f	+100*theHudScript.pauseFraction,
												newBGCamLocPos.z);
			
			if(newBGCamLocPos.x > 0 )
				bgCamGameObj_B.transform.localPosition = new Vector3(newBGCamLocPos.x - 700,
																	newBGCamLocPos.y,
																	newBGCamLocPos.z);
			else
				bgCamGameObj_B.transform.localPosition = newBGCamLocPos;	

			newBGCamLocPos = skyboxCam.transform.localPosition;
			// The skybox drifts at 0.125% of the player's speed. Instead of wrapping, it is pulled
			// back 3 units on each frame that it sits above -99.
			newBGCamLocPos = new Vector3(newBGCamLocPos.x + 	(thePlayer.rigidbody.velocity.x*Time.deltaTime*0.00125f),	
												newBGCamLocPos.y,
												newBGCamLocPos.z);
			
			if(newBGCamLocPos.x > -99 )
				newBGCamLocPos.x -= 3;
			
			skyboxCam.transform.localPosition = newBGCamLocPos;
			
			// The HUD zooms in as the game pauses: size 10 at pauseFraction 0 and size 5 at 1. The
			// help menu overrides this, forcing the HUD camera on at size 10.
			float hudOrthoSize = 10 - theHudScript.pauseFraction*5;
			if(theHudScript.IsHelpMenuActive() )
			{
				SetHudEnabled(true);
				hudOrthoSize = 10;
			}
			
			hudCamGameObj.camera.orthographicSize = hudOrthoSize;
		}
	}

	//***************************************************************
	
	public void PlayerSpawnedDoSetup()
	{
		// Captures the scene's starting offsets between camera and player, which LateUpdate then
		// preserves, and clears any x or ortho transition in progress.
		xOffset = transform.position.x - thePlayer.transform.position.x;
		
		xTargetDistance = xOffset; xDistanceDelta = 0;
		yOffset = transform.position.y - thePlayer.transform.position.y;
		
		zStartingVal = dollyGameObj.transform.localPosition.z;
		orthoDelta = 0;
		
		bgCamGameObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-600,0),
																	transform.position.y,
																	transform.position.z);
		bgCamGameObj_B.transform.localPosition = new Vector3(UnityEngine.Random.Range(-600,0),
																	transform.position.y,
																	transform.position.z);
	}
	
	public void SetHudEnabled(bool isEnabled)
	{
		hudCamGameObj.camera.enabled = isEnabled;
	}

	/// <summary>
	/// Toggles the main camera, both background cameras and the HUD camera; the skybox and
	/// text-mesh cameras are left as they are.
	/// </summary>
	public void SetCamerasEnabled(bool isEnabled)
	{
		camGameObj.camera.enabled = isEnabled;
		bgCamGameObj.camera.enabled = isEnabled;
		bgCamGameObj_B.camera.enabled = isEnabled;
		
		SetHudEnabled(isEnabled);
	}
	
	
	//position updates
	//***************************************************************	
	void UpdateFOV()
	{	
		// During a castle hit, the FOV climbs 0.15 per frame up to a ceiling of 33, snapping to 33
		// once it is at or above that value.
		if(BaseObjectScript.thePlayerScript.IsCastleHit())
		{
			if(camGameObj.camera.fieldOfView < 33)
				camGameObj.camera.fieldOfView += 0.15f;
			else
				camGameObj.camera.fieldOfView = 33;
		}
		else
		{
			// Otherwise the FOV eases 10% of the way per frame toward 20 plus a third of the
			// player's minimum forward speed. With a speed of 30 the target is 29.9, so from 20
			// the next frame gives 20.99.
			camGameObj.camera.fieldOfView = (camGameObj.camera.fieldOfView*9 + MIN_FOV_VAL + 
			     BaseObjectScript.thePlayerScript.GetForwardSpeedMin()*0.33f)*0.1f;
		}
	}
	
	void UpdateXDistance()
	{
		// Adds the step each frame and snaps to the target once it passes it, so the move takes
		// about 45 frames and ends exactly on the target.
		if(xDistanceDelta != 0)
		{
			xOffset += xDistanceDelta;
			
			if(xDistanceDelta > 0)
			{
				if(xOffset > xTargetDistance)
				{
					xDistanceDelta = 0;
					xOffset = xTargetDistance;
				}
			}
			else if(xDistanceDelta < 0)
			{
				if(xOffset < xTargetDistance)
				{
					xDistanceDelta = 0;
					xOffset = xTargetDistance;
				}
			}
		}
		
	}
	
	void UpdateYDistance()
	{
		if(BaseObjectScript.thePlayerScript.IsCastleHit() && BaseObjectScript.thePlayerScript.GetCastleNum() == 0)
		{
			// For castle 0, the camera lifts above its usual offset by up to 3.5 units as the
			// end-level timer runs from its max to 0, plus 20 units at full pause.
			float castleTumbleYAmount = 20*theHudScript.pauseFraction
							+  	3.5f*
							(1 - BaseObjectScript.thePlayerScript.GetEndLevelTimer() / BaseObjectScript.thePlayerScript.GetEndLevelTimerMax() );
			
			transform.position = new Vector3(
	               transform.position.x,
	               BaseObjectScript.thePlayer.transform.position.y + yOffset + castleTumbleYAmount,
	               transform.position.z);
		}
		else
		{
			//cap the in-air time at 3 seconds
			float cappedInAirTime = Mathf.Clamp(thePlayerScript.GetInAirTime(),0,3);
			// Maps 0 to 3 seconds of air time onto 0 to -1; for example, 1.5 seconds gives -0.5.
			float targetYValue = -(cappedInAirTime/3);
			
			//jumps
			if(cappedInAirTime > 0)
			{
				// While the player is airborne, the extra offset only moves down, to the deepest
				// target reached so far. After landing it climbs back 0.015 per frame, so from
				// -0.5 it returns to 0 in about 34 frames.
				if((targetYValue) < extraY)
					extraY = (targetYValue);
			}	
			else
			{
				extraY += 0.015f;
			}
			
			extraY = Mathf.Clamp(extraY,-3,0);
	
			transform.position = new Vector3(
	                                transform.position.x,
	                                BaseObjectScript.thePlayer.transform.position.y + yOffset + extraY + 20*theHudScript.pauseFraction,
	                                transform.position.z);
		}
	}
	
	void UpdateZDistance()
	{
		// Moves the dolly by minus its local position, then along its forward axis by zStartingVal
		// minus 0.0833 times the minimum forward speed. With zStartingVal -10 and a speed of 30,
		// that amount is about -12.5.
		dollyGameObj.transform.Translate( -dollyGameObj.transform.localPosition);
		dollyGameObj.transform.Translate( dollyGameObj.transform.TransformDirection(Vector3.forward)
					*
					(zStartingVal 
						- BaseObjectScript.thePlayerScript.GetForwardSpeedMin()*0.0833f)
		);
	}
	
	void UpdateOrthographicSize()
	{
		// Works like UpdateXDistance, but on the main camera's orthographic size: a fixed step per
		// frame, with a snap to the target once it is passed.
		if(orthoDelta != 0)
		{
			camGameObj.camera.orthographicSize += orthoDelta;
			
			if(orthoDelta > 0)
			{
				if(camGameObj.camera.orthographicSize > targetOrthographicSize)
				{
					orthoDelta = 0;
					camGameObj.camera.orthographicSize = targetOrthographicSize;
				}
			}
			else if(orthoDelta < 0)
			{
				if(camGameObj.camera.orthographicSize < targetOrthographicSize)
				{
					orthoDelta = 0;
					camGameObj.camera.orthographicSize = targetOrthographicSize;
				}
			}
		}
		
	}
	//***************************************************************

	// Accessors
	//***************************************************************
	void SetXDistance(float val)
	{
		xTargetDistance = val;
		// Covers the gap from the current offset in 45 steps.
		if(xTargetDistance > xOffset)
			xDistanceDelta = (xTargetDistance - xOffset)/45;
		else if(xTargetDistance < xOffset)
			xDistanceDelta = (xTargetDistance - xOffset)/45;
		else
			xDistanceDelta = 0;
	}

	void SetZDistance(float val)
	{
		zStartingVal = val;
	}

	void SetOrthographicSize(float val)
	{
		targetOrthographicSize = val;

		// Splits the gap into 45 per-frame steps; going from 10 to 19 gives 0.2 per frame. An
		// equal target stops any transition in progress.
		if(targetOrthographicSize > camGameObj.camera.orthographicSize)
			orthoDelta = (targetOrthographicSize - camGameObj.camera.orthographicSize)/45;
		else if(targetOrthographicSize < camGameObj.camera.orthographicSize)
			orthoDelta = (targetOrthographicSize - camGameObj.camera.orthographicSize)/45;
		else
			orthoDelta = 0;
	}

	void SetRotation(float val)
	{
		// Sets only the roll (z) angle and keeps the current x and y Euler angles.
		transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, val);
	}
	//***************************************************************
    
    //player
    //***************************************************************	
    public void ResetToDefaultCam()
    {
    }
    //***************************************************************
}

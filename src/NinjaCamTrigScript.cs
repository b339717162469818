/*
 * Trigger volume that, on entry, sends the main camera its inspector-set target for whichever of X
 * distance, Z distance, orthographic size and rotation its flags select.
 */
using UnityEngine;

public class NinjaCamTrigScript : TriggervolumeParentScript {

	public bool setXDistanceOnEnter = false;
	public bool setZDistanceOnEnter = false;
	public bool setOrthoSizeOnEnter = false;
	public bool setRotationOnEnter = false;
	public float targetXDistance = 0.0f;
	public float targetZDistance = 0.0f;
	public float targetOrthoSize = 0.0f;
	public float targetRot = 0.0f;

	protected override void OnEnter()
	{
		// Looked up on each entry; BroadcastMessage reaches the camera and its children and, by
		// default, logs an error if nothing handles the message.
		GameObject camera = GameObject.FindWithTag("MainCamera");
		if(setXDistanceOnEnter) {
			camera.BroadcastMessage("SetXDistance", targetXDistance);
		}
		if(setZDistanceOnEnter) {
			camera.BroadcastMessage("SetZDistance", targetZDistance);
		}
		if(setOrthoSizeOnEnter) {
			camera.BroadcastMessage("SetOrthographicSize", targetOrthoSize);
		}
		if(setRotationOnEnter) {
			camera.BroadcastMessage("SetRotation", targetRot);
		}
	}
}

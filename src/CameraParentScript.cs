/*
 * Camera-side object whose Start only runs the shared BaseObjectScript reference lookup.
 */
using UnityEngine;

public class CameraParentScript : BaseObjectScript {
	
	protected override void Start(){
		base.Start();
	}
}

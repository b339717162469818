/*
 * Starts an endless iTween ping-pong sliding the object two units along x.
 */
using UnityEngine;

public class MoveSample : MonoBehaviour {
	void Start () {
		/* move the object along the x axis using the local coordinate system */
		iTween.MoveBy(gameObject, iTween.Hash("x",2,"easeType","easeInOutExpo","loopType","pingPong","delay",.1));
	}	
}

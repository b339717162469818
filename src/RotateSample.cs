/*
 * Endlessly ping-pongs the object a quarter turn about x through iTween, after 0.4 seconds.
 */
using UnityEngine;

public class RotateSample : MonoBehaviour {
	void Start () {
		/* rotate the object along the x axis using the local coordinate system */
		iTween.RotateBy(gameObject, iTween.Hash("x",.25,"easeType","easeInOutBack","loopType","pingPong","delay",.4));	
	}	
}

/*
 * Hands startup and new-game handling straight to MainParentScript, adding nothing.
 */
using UnityEngine;

public class MainScript_LC : MainParentScript {

	// Use this for initialization
	protected override void Start () {
		
		base.Start();
	}

	protected override void StartNewGame()
	{
		base.StartNewGame();
	}

}

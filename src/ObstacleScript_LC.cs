/*
 * Obstacle that chooses its break sound by rock or sack type and, when it breaks, damages the
 * player and awards smash points.
 */
using UnityEngine;

public class ObstacleScript_LC : ObstacleParentScript
{
	public bool isRock = true; //being a rock obstacle, or a big sack obstacle
	
	public override void PlaySound()
	{
		if(isRock)
		{
			mainScript.PlayThisSound((int)soundEnum.ROCK_BREAK);
		}
		else
		{
			mainScript.PlayThisSound((int)soundEnum.PLAYER_SPIKE_HIT);
		}
	}
	
	public override void OnBreak()
	{
		thePlayer.BroadcastMessage("OnObstacleHit", (int)damage);
		thePlayerScript.AddSmashPoints(myPointVal, transform.position);
	}
}

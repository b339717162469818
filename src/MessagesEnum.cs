using UnityEngine;


// New messages must be placed at the end of the enum
public enum messagesEnum {	
	/// <summary>
	/// Values count from zero, so NONE is 0 and appending keeps older values unchanged.
	/// </summary>
	NONE,		
	HEALTH,		
	HEALTH_SLOT,	
	ATTACK,	
	ATTACK_SLOT,	
	ENDLESS_POINTS,
	ENDLESS_CHICKENS,
	ENDLESS_CHESTS,
	ENDLESS_DESTRUCTION,
	LONGJUMP,		
	GAME_FINISHED	
}

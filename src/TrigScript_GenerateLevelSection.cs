/*
 * On trigger entry, broadcasts GenerateLevelSection to myObj and its children so their scripts
 * build the next section.
 */
using UnityEngine;


public class TrigScript_GenerateLevelSection : TriggervolumeParentScript
	{	
		public GameObject myObj; //the object that we want to mess with
		public bool killPlayerOnEnter = true;
		
		//*******************
		// OnEnter
		//*******************
		
		protected override void OnEnter()
		{
			// tell the level generator to generate its next section
			myObj.BroadcastMessage("GenerateLevelSection");		
		}
	}

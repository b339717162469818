/*
 * Breakable castle piece. When a player collider enters it, it tells the player a castle was hit,
 * breaks every connected piece, hides meshes, plays child animations, and runs a sound and
 * particle sequence chosen by castleNum. The isBroken flag makes each piece break only once until
 * ResetObject clears it.
 */
using UnityEngine;
using System.Collections;

public class CastleScript_LC : BaseObjectScript 
{
	public GameObject[] connectedCastlePieces;
	public float breakTimeMax = 5;
	protected bool isBroken;
	public bool hideMeshOnBreak;
	
	public bool triggerChildAnimsOnBreak = true;
	
	public GameObject hideThisObjectsMeshOnBreak;
	public int castleNum;
	
	public GameObject fxObj;
	public GameObject fxObjB;
	
	private ParticleEmitter fxEmitter, fxEmitterB;
	
	protected override void Start () 
	{
		fxEmitter = fxObj.GetComponent<ParticleEmitter>();
		// The emitters start idle but enabled, so the break sequence only has to switch emit on.
		fxEmitter.emit = false;
		fxEmitter.enabled = true;
		
		if(fxObjB )
		{
			fxEmitterB = fxObjB.GetComponent<ParticleEmitter>();
			fxEmitterB.emit = false;
			fxEmitterB.enabled = true;
		}
	}
	
	/// <summary>
	/// Connected pieces receive BreakMe(false), so they break visually without running OnBreak and
	/// sending the castle hit again.
	/// </summary>
	void BreakMe(bool triggerBreakEvent)
	{
		if(!isBroken)
		{
			if(triggerBreakEvent)
			{
				OnBreak();
			}
			
			if(triggerChildAnimsOnBreak)
				TriggerChildAnims();
			
			SetRenderMeshVisible(!hideMeshOnBreak);
			
			if(hideThisObjectsMeshOnBreak)
				SetRenderMeshVisibleForObject(hideThisObjectsMeshOnBreak,false);
			
			if(castleNum == 0)
				BaseObjectScript.mainScript.PlayThisSound((int)soundEnum.CASTLE_INFLATED_POP);
			
			// Set last because OnBreak, called above, also checks isBroken and would do nothing if
			// the flag were already true.
			isBroken = true;
		}
	}
	
	public virtual void OnBreak()
	{
		if(!isBroken)
		{
			// The boss level gives the player 1.5 times the usual castle-hit time.
			if(BaseObjectScript.theHudScript.GetCurrentLevelNum() == (int)LEVELS.BOSS)
			{
				thePlayer.BroadcastMessage("OnCastleHit",breakTimeMax*1.5f);
			}
			else
			{
				thePlayer.BroadcastMessage("OnCastleHit",breakTimeMax);
			}
			
			for(int i = 0; i < connectedCastlePieces.Length; i++)
				connectedCastlePieces[i].SendMessage("BreakMe",false);
			
			StartCoroutine(StartCastleBreakFX() );
		}
	}
	
	IEnumerator StartCastleBreakFX()
	{
		// Castle 1 plays the cardboard sound, then the second sound 2.85 s later, then starts
		// emitters A and B 0.1 s apart, 3.05 s in total. Castle 2 fires one burst from emitter A
		// at once and starts B 3.45 s in. Castle 0 only starts its emitter.
		switch(castleNum)
		{
		case 0:
			yield return new WaitForSeconds(0.0f);
			fxEmitter.emit = true;
			break;
			
		case 1:
			BaseObjectScript.mainScript.PlayThisSound((int)soundEnum.CASTLE_BREAK_CARDBOARD);
			
			yield return new WaitForSeconds(2.85f);
			BaseObjectScript.mainScript.PlayThisSound((int)soundEnum.CASTLE_BREAK_CARDBOARD_B);
			
			yield return new WaitForSeconds(0.1f);
			fxEmitter.emit = true;
			yield return new WaitForSeconds(0.1f);
			fxEmitterB.emit = true;
			break;
			
		case 2:
			BaseObjectScript.mainScript.PlayThisSound((int)soundEnum.CASTLE_BREAK_CARDBOARD);
			// Emit() releases a single burst rather than turning on continuous emission.
			fxEmitter.Emit();
			
			yield return new WaitForSeconds(3.35f);
			BaseObjectScript.mainScript.PlayThisSound((int)soundEnum.CASTLE_BREAK_CARDBOARD_B);
			
			yield return new WaitForSeconds(0.1f);
			fxEmitterB.emit = true;
			break;
		}
	}
	
	public override void ResetObject()
	{
		isBroken = false;
	}
	
	private void TriggerChildAnims()
	{
		Animation[] allAnims = this.gameObject.GetComponentsInChildren<Animation>();
		
		foreach (Animation curAnim in allAnims) 
		{
			curAnim.Play();
		}
	}
	
	
	void OnTriggerEnter(Collider other) 
	{
		if(!isBroken)
		{
			// Either player tag counts, and a piece that is already broken ignores any further
			// contact.
			if(other.tag == "Player" || other.tag == "PlayerCollision" )
			{
				BreakMe(true);
			}
		}
	}
	
	
}

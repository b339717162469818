/*
 * Pools five tk2d text meshes for floating texts and reuses them round-robin, parking idle ones
 * far off screen. Each Update fades and drifts the live texts using a real-time frame delta, so
 * they keep animating while Time.timeScale is 0. The HUD also counts frames per second, and stores
 * health, score and deaths through SetValue, which tries the child handler before the parent one.
 * GUI color helpers set Unity's global GUI colors.
 */
using UnityEngine;

/// <summary>
/// A struct, so pool entries are changed in place through the array index; a copy in a local
/// variable would not affect the pool.
/// </summary>
public struct FloatingTextInfo
{
	public tk2dTextMesh textMesh;
	public float lifetime;
	public float lifetimeMax;
	public bool centerTextOnPos;
	public bool moveToActive;
	
	/// <summary>
	/// Each slot starts with lifetime 1, not 0, so a fresh slot runs one second of the fade loop
	/// with empty text before it goes idle.
	/// </summary>
	public void Init(GameObject textMeshPrefab, int num)
	{
		GameObject floatingTextObj = UnityEngine.Object.Instantiate(textMeshPrefab) as GameObject;
		floatingTextObj.name = "floatingText_"+num;
		floatingTextObj.transform.parent = GameObject.Find("_TEXT_CONTAINER").transform;
		textMesh = floatingTextObj.GetComponent<tk2dTextMesh>();
		textMesh.text = string.Empty;
		textMesh.useGradient = true;
		textMesh.color = new Color(1f, 1f, 1f, 1f);
		textMesh.color2 = new Color(1f, 1f, 1f, 1f);
		// Parked far off screen while unused.
		textMesh.transform.position = new Vector3(-200, -2000, 0);
		lifetime = 1;
		lifetimeMax = 1;
		centerTextOnPos = false;
		moveToActive = false;
		textMesh.Commit();
	}
}

public class HUDParentScript : BaseObjectScript
{
	public GameObject textMeshPrefab;
	//gui related
	protected float timeDelta = 1f;
	/// <summary>
	/// Real-time stamp of the previous Update; timeDelta is measured against it instead of
	/// Time.deltaTime, so it is unaffected by timeScale.
	/// </summary>
	protected float lastRealTime;
	protected float screenWidthMod = Screen.width;
	protected float screenHeightMod = Screen.height;
	protected Color originalBackgroundColor = Color.white;
	protected Color originalContentColor = Color.white;
	protected float originalBackgroundColorAlpha = 1;
	protected float originalContentColorAlpha = 1;
	private int fps;
	protected int playerScore;
	protected int playerHealth;
	protected int numDeaths;
	//floating texts
	private FloatingTextInfo[] floatingTextInfos;
	/// <summary>
	/// Pool size, used in Start to size the array; with 5 slots, the sixth AddFloatingText
	/// overwrites the first one written.
	/// </summary>
	private int maxFloatingTexts = 5;
	/// <summary>
	/// Index of the most recently written slot; it starts at 0, so the first AddFloatingText writes
	/// slot 1.
	/// </summary>
	private int lastFloatingTextPos;
	// Debug Info
	private int fpsCounter;
	private float fpsTimer;
	private tk2dTextMesh fpsObj;
	
	public float GetTimeDelta()
	{
		return timeDelta;
	}

	/// <summary>
	/// Only builds the pool; theCameraScript, which the floating texts read, is a shared static
	/// filled by BaseObjectScript.Start.
	/// </summary>
	protected override void Start()
	{
		// Turns off Unity's GUILayout pass for this script's OnGUI.
		useGUILayout = false;
		timeDelta = Time.deltaTime;
		lastRealTime = Time.realtimeSinceStartup;
		floatingTextInfos = new FloatingTextInfo[maxFloatingTexts];
		for(int i=0; i<maxFloatingTexts; i++)
		{
			floatingTextInfos[i].Init(textMeshPrefab, i);
		}
		return;
	}
	
	// Children must call this method first when overriding!
	protected virtual void Update()
	{
		// A 0.005 s real frame clamps to 0.0133 and a 0.5 s hitch to 0.1, so fades neither stall
		// nor jump.
		timeDelta = Time.realtimeSinceStartup - lastRealTime;
		timeDelta = Mathf.Clamp(timeDelta, 0.0133f, .1f);
		lastRealTime = Time.realtimeSinceStartup;
		
		UpdateFloatingText();
		// Uses scaled time, so while timeScale is 0 the timer stops and fps keeps its last value.
		fpsTimer += Time.deltaTime;
		fpsCounter++;
		// If 61 frames pass before the timer exceeds one second, fps becomes 61.
		if(fpsTimer > 1f)
		{
			fps = fpsCounter;
			fpsTimer = 0;
			fpsCounter = 0;
		}
	}
	
	private void UpdateFloatingText()
	{
		{
			float textAlpha;
		  	Color colortemp;
			Vector3 textPosTemp;
			for(int x=0; x<maxFloatingTexts; x++)
			{
				// Slots with lifetime at or below zero are idle and skipped, with no Commit.
				if(floatingTextInfos[x].lifetime > 0)
				{
					floatingTextInfos[x].lifetime -= timeDelta;
					// Crossing below zero clears and parks the text once; a lifetime landing
					// exactly on 0 takes the fade branch with alpha 0 instead.
					if(floatingTextInfos[x].lifetime < 0)
					{
						floatingTextInfos[x].textMesh.text = string.Empty;
						floatingTextInfos[x].textMesh.transform.position = new Vector3(-200, -2000, (theCameraScript.hudCamGameObj.transform.position.z + 5));
					}else
					{
						// Alpha is twice the remaining fraction, capped at 0.95. With lifetimeMax
						// 1, lifetime 0.8 gives 0.95 and 0.3 gives 0.6, so the text stays
						// near-opaque for the first half and fades linearly over the second.
						textAlpha = floatingTextInfos[x].lifetime/floatingTextInfos[x].lifetimeMax * 2;
						textAlpha = Mathf.Clamp(textAlpha, 0, .95f);
						colortemp = floatingTextInfos[x].textMesh.color;
						colortemp.a = textAlpha;
						floatingTextInfos[x].textMesh.color = colortemp;
						colortemp = floatingTextInfos[x].textMesh.color2;
						colortemp.a = textAlpha;
						floatingTextInfos[x].textMesh.color2 = colortemp;
						floatingTextInfos[x].textMesh.textureGradient = 0;
						// Texts under an iTween MoveTo keep the tween's position; others drift 1
						// unit right and 4 units up per real second.
						if(!floatingTextInfos[x].moveToActive)
						{
							textPosTemp = floatingTextInfos[x].textMesh.transform.position;
							textPosTemp.x += timeDelta * 1;
							textPosTemp.y += timeDelta * 4;
							floatingTextInfos[x].textMesh.transform.position = textPosTemp;
						}
					}
					// tk2d meshes are rebuilt only on Commit, so text, color and position changes
					// above show after this call.
					floatingTextInfos[x].textMesh.Commit();
				}
			}
		  
		  return;
		}
	}

	/// <summary>
	/// The slot pointer advances before writing, so the oldest slot is overwritten even if still
	/// showing, and its lifetime restarts at lifetimeMax.
	/// </summary>
	public void AddFloatingText(string theText, Vector3 pos, int rot, float scale, bool centerText = false)
	{
		int prevFloatingTextPos = lastFloatingTextPos;
		lastFloatingTextPos++;
		if(lastFloatingTextPos >= maxFloatingTexts) 
		{ 
			lastFloatingTextPos=0;
		}
		floatingTextInfos[lastFloatingTextPos].textMesh.text = theText;
		floatingTextInfos[lastFloatingTextPos].lifetime = floatingTextInfos[lastFloatingTextPos].lifetimeMax;
		//avoid overlapping floating texts
		float modX = 0;
		float modY = pos.y;
		// Suppose a live previous text is at y 3.0 and the new pos.y is 2.0. The difference 1.0 is
		// under 1.75, so the new text goes to y 4.75, shifted 0.5 left.
		if(floatingTextInfos[prevFloatingTextPos].lifetime > 0)
		{
			if((Mathf.Abs(floatingTextInfos[prevFloatingTextPos].textMesh.transform.position.y - pos.y)) < 1.75f)
			{
				modX = -.5f;
				modY = floatingTextInfos[prevFloatingTextPos].textMesh.transform.position.y + 1.75f;
			}
		}
		floatingTextInfos[lastFloatingTextPos].textMesh.transform.position = new Vector3(pos.x + modX, modY, 
							theCameraScript.hudCamGameObj.transform.position.z + 1);  // Note +1 because +0 would be same as camera, so we won't see it
		// Starts from no rotation; the Rotate call that follows sets the z angle from rot.
		floatingTextInfos[lastFloatingTextPos].textMesh.transform.localRotation = Quaternion.identity;
		floatingTextInfos[lastFloatingTextPos].textMesh.transform.Rotate(Vector3.forward, rot);
		floatingTextInfos[lastFloatingTextPos].textMesh.scale = new Vector3(scale,scale,scale);  //unity3.5+ and tk2d v0.44 and onn
		floatingTextInfos[lastFloatingTextPos].centerTextOnPos = centerText;
		// Clearing this lets Update drift the reused slot again; a later SetLastFloatingTextMoveTo
		// sets it back.
		floatingTextInfos[lastFloatingTextPos].moveToActive = false;
		floatingTextInfos[lastFloatingTextPos].textMesh.Commit();
	}
	
	/// <summary>
	/// The SetLastFloatingText methods act on the slot AddFloatingText just wrote, so they belong
	/// right after that call; they do nothing once the slot has expired.
	/// </summary>
	public void SetLastFloatingTextGradients(Color gradientA, Color gradientB)
	{
		if(floatingTextInfos[lastFloatingTextPos].lifetime > 0)
		{
			floatingTextInfos[lastFloatingTextPos].textMesh.color = gradientA;
			floatingTextInfos[lastFloatingTextPos].textMesh.color2 = gradientB;
			floatingTextInfos[lastFloatingTextPos].textMesh.Commit();
		}
	}
	
	public void SetLastFloatingTextMoveTo(Vector3 targetPos, float time)
	{
		if(floatingTextInfos[lastFloatingTextPos].lifetime > 0)
		{
			// The tween drives the position, and setting moveToActive keeps Update's drift from
			// moving the text as well.
			iTween.MoveTo(floatingTextInfos[lastFloatingTextPos].textMesh.gameObject, 
						  iTween.Hash("x", targetPos.x, "y", targetPos.y, "z", targetPos.z, "easeType", "easeOutSine", "time", time));
			floatingTextInfos[lastFloatingTextPos].moveToActive = true;
		}
		
	}
	
	public void SetLastFloatingTextPunchRotation(float rotAmount, float time)
	{
		if(floatingTextInfos[lastFloatingTextPos].lifetime > 0)
		{
			// Shakes the text around the z axis only.
			iTween.PunchRotation(floatingTextInfos[lastFloatingTextPos].textMesh.gameObject, new Vector3(0, 0, rotAmount), time);
		}
	}
	
	/// <summary>
	/// Subclasses override this and return true for the types they handle, which skips
	/// SetValue_Parent.
	/// </summary>
	public virtual bool SetValue_Child(int type, float value)
	{
		return false;
	}
	public int GetFPS()
	{
		return fps;
	}
	public int GetNumDeaths()
	{
		return numDeaths;
	}

	/// <summary>
	/// Tries the child handler, then the parent one; a type that neither knows ends in the parent's
	/// log message.
	/// </summary>
	public void SetValue(int type, float value)
	{
		if(SetValue_Child(type, value))
		{
			return;
		}
		if(SetValue_Parent(type, value))
		{
			return;
		}
	}
	public bool SetValue_Parent(int type, float value)
	{
		bool success = false;
		switch(type)
		{
		// Values are truncated by the int cast, so 12.9 stores as 12.
		case (int)HUDTYPE.health: // player health
			playerHealth = (int)value;
			success = true;
			break;
		case (int)HUDTYPE.score: // player score
			playerScore = (int)value;
			success = true;
			break;
		case (int)HUDTYPE.numDeaths: // number of deaths
			numDeaths = (int)value;
			success = true;
			break;
		default:
			Debug.Log("HUD_Parent.SetValue error, type not defined", gameObject);
			success = false;
			break;
		}
		
		return success;
	}
	
	/// <summary>
	/// GUI.backgroundColor and contentColor are global GUI state; they tint every later control
	/// until ResetGuiColorAndAlpha sets them back to white.
	/// </summary>
	public virtual void SetGuiColor(Color bgColor, Color txtColor)
	{
		GUI.backgroundColor = bgColor;
		GUI.contentColor = txtColor;
	}
	
	public virtual void SetGuiAlpha(float bgAlpha, float txtAlpha)
	{
		// Child methods should override this method		
	}
	
	public virtual void SetGuiColorAndAlphaNoOverride(Color bgColor, Color txtColor, float bgAlpha, float txtAlpha)
	{
		GUI.backgroundColor = bgColor;
		GUI.contentColor = txtColor;
	}
	
	public virtual void ResetGuiColorAndAlpha()
	{
		GUI.backgroundColor = Color.white;
		GUI.contentColor = Color.white;
	}
	
	/// <summary>
	/// The fps text is created lazily on the first call and slides in from x 1.5 after a 0.5 s
	/// delay; later calls only update and commit the number.
	/// </summary>
	protected virtual void DrawDebug() 
	{
		if(fpsObj == null)
		{
			GameObject fpsObjTemp = Instantiate(textMeshPrefab) as GameObject;
			fpsObjTemp.name = "fpsObj";
			fpsObj = fpsObjTemp.GetComponent<tk2dTextMesh>();
			fpsObj.text = string.Empty;
			fpsObj.useGradient = true;
			fpsObj.textureGradient = 0;
			fpsObj.color = Color.white;
			fpsObj.color2 = Color.cyan;
			// z is placed 3 units in front of Camera.main's z.
			fpsObj.transform.position = new Vector3(-3, 4.95f, Camera.main.transform.position.z + 3);
			fpsObj.scale = new Vector3(.6f, .6f, 1f);
			iTween.MoveFrom(fpsObj.gameObject, 
						  iTween.Hash("x", 1.5f, "easeType", "easeOutSine", "delay", .5, "time", .5f));
		}
		fpsObj.text = ""+fps;
		fpsObj.Commit();
	}
	
}

/*
 * Holds static references to the scene's player, HUD, camera, main, objects controller, level
 * generator, achievement and leaderboard objects, plus their scripts. Every subclass instance
 * shares these references. Each Start looks up by tag or by name only the references that are
 * still missing. After the first Start fills a reference, later instances reuse it. The class also
 * has helpers that toggle renderers across an object's hierarchy, and empty virtual hooks
 * (ResetObject, PlaySound, PlayAnimations) that subclasses fill in.
 */
using UnityEngine;

public class BaseObjectScript : MonoBehaviour {

	// BaseObjectScript members
	protected static GameObject thePlayer;
	protected static GameObject theHud;
	protected static GameObject theCamera;
	protected static GameObject mainGameObj;
	protected static GameObject theObjectsController;
	protected static GameObject theRandomGenerator;
	protected static PlayerScript_LC thePlayerScript;
	protected static CameraScript_LC theCameraScript;
	protected static HUDScript_LC theHudScript;
	protected static MainScript_LC mainScript;
	protected static ObjectsController_LC theObjectsControllerScript;
	protected static RandomLevelGeneratorScript_LC theRandomGeneratorScript;
	protected static GameObject AchievementObj;
	protected static GameObject LeaderboardObj;
	protected static AchievementClass theAchievementScript;
	protected static LeaderboardClass theLeaderboardScript;

	/// <summary>
	/// CameraParentScript, ObstacleParentScript and PickupParentScript call base.Start() before
	/// their own setup, so the shared references are filled when their code runs.
	/// </summary>
	protected virtual void Start()
	{
		// Each lookup block runs only while the object or its component is unset, so after the
		// first successful Start the later ones reduce to null checks.
		if(thePlayer == null || thePlayerScript == null)
		{
			thePlayer = GameObject.FindWithTag("Player");
			if(thePlayer != null)
			{
				thePlayerScript = thePlayer.GetComponent<PlayerScript_LC>();
				if(thePlayerScript != null)
				{
					Debug.Log("BaseObject Start, using PlayerScript_LC");
				}
			}
		}
		// Covers a player object found earlier whose script was never fetched: it retries
		// GetComponent without a new tag search.
		if(thePlayer != null && thePlayerScript == null)
		{
			Debug.Log("BaseObject Start, using PlayerScript_LC");
			thePlayerScript = thePlayer.GetComponent<PlayerScript_LC>();
		}
		if(mainGameObj == null || mainScript == null)
		{
			// Main object, camera and HUD are found by tag; the objects controller and level
			// generator below are found by object name.
			mainGameObj = GameObject.FindWithTag("MainGameObj");
			mainScript = mainGameObj.GetComponent<MainScript_LC>();
		}
		if(theCamera == null || theCameraScript == null)
		{
			theCamera = GameObject.FindWithTag("MainCamera");
			theCameraScript = theCamera.GetComponent<CameraScript_LC>();
		}
		if(theHud == null || theHudScript == null)
		{
			theHud = GameObject.FindWithTag("HUD");
			theHudScript = theHud.GetComponent<HUDScript_LC>();
		}
		if(theObjectsController == null || theObjectsControllerScript == null)
		{
			theObjectsController = GameObject.Find("ObjectsController");
			// Unity's implicit bool is false for null, so a scene without an "ObjectsController"
			// leaves both fields null and the next Start tries again.
			if(theObjectsController)
			{
				theObjectsControllerScript = theObjectsController.GetComponent<ObjectsController_LC>();
			}
		}
		if(theRandomGenerator == null || theRandomGeneratorScript == null)
		{
			theRandomGenerator = GameObject.Find("RandomLevelGenerator");
			if(theRandomGenerator)
			{
				theRandomGeneratorScript = theRandomGenerator.GetComponent<RandomLevelGeneratorScript_LC>();
			}
		}
		// The achievement and leaderboard objects are looked up apart from their components, so a
		// component can still be fetched on a later Start once its object is known.
		if(!AchievementObj)
		{
			AchievementObj = GameObject.Find("AchievementClass");
		}
		if(!LeaderboardObj)
		{
			LeaderboardObj = GameObject.Find("LeaderboardClass");
		}
		if(AchievementObj != null && theAchievementScript == null)
		{
			theAchievementScript = AchievementObj.GetComponent<AchievementClass>();
		}
		if(LeaderboardObj != null && theLeaderboardScript == null)
		{
			theLeaderboardScript = LeaderboardObj.GetComponent<LeaderboardClass>();
		}
	}

	/// <summary>
	/// Empty here; ObstacleParentScript and PickupParentScript override it to clear their flag and
	/// show their meshes again.
	/// </summary>
	public virtual void ResetObject()
	{
	}

	public void SetRenderMeshVisible(bool enable)
	{
		// Only MeshRenderers on this object and its active children are affected; other renderer
		// types keep their state.
		MeshRenderer[] ourRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach (Renderer ourRenderer in ourRenderers)
		{
			ourRenderer.enabled = enable;
		}	
	}
	/// <summary>
	/// Same as SetRenderMeshVisible but for the hierarchy of the given object.
	/// </summary>
	public void SetRenderMeshVisibleForObject(GameObject go, bool enable)
	{
		MeshRenderer[] ourRenderers = go.GetComponentsInChildren<MeshRenderer>();
		foreach (Renderer ourRenderer in ourRenderers)
		{
			ourRenderer.enabled = enable;
		}	
	}
	/// <summary>
	/// Unlike the two mesh helpers, this toggles every Renderer type in the hierarchy, not only
	/// MeshRenderers.
	/// </summary>
	public void SetRendersVisible(bool visible)
	{
		Renderer[] ourRenderers = gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer ourRenderer in ourRenderers)
		{
			ourRenderer.enabled = visible;
		}
	}
	/// <summary>
	/// Empty hooks; SpawnFX and SpawnPickupFX in the subclasses call them so derived scripts can
	/// add sound and animation.
	/// </summary>
	public virtual void PlaySound()
	{
	}
	public virtual void PlayAnimations()
	{
	}
}

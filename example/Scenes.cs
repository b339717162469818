// The start: what Unity's scenes, prefabs and project settings would hold for these scripts, built in code on
// the engine stand-in (objects, names, tags, components and the fields the inspector sets; art as blank
// boxes). No scene file is written. The tests build their scenes with the same code.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// There is one entry per terrainEnum value in enum order, because BuildLc makes one prefab per
	/// index and casts the index back to terrainEnum. Widths are in world units.
	/// </summary>
	static readonly float[] pieceWidth = { 5, 5, 5, 5, 5, 5, 5, 10, 5, 10, 10 };
	/// <summary>
	/// This is how far the surface climbs across the piece. The pieces at indices 9 and 10 rise 1
	/// and fall 1 over a width of 10, and all others are flat.
	/// </summary>
	static readonly float[] pieceRise = { 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, -1 };

	static GameObject Make(string name, string tag, float x, float y, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		// The parent is set before localPosition, so (x, y) is relative to the parent. z is always
		// 0.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static BoxCollider Box(GameObject go, float cx, float cy, float sx, float sy, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(cx, cy, 0);
		// Every box is 4 deep in z, so boxes at z 0 overlap wherever their x and y ranges meet.
		box.size = new Vector3(sx, sy, 4);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject Emitter(string name, GameObject parent)
	{
		GameObject go = Make(name, "Untagged", 0, 0, parent);
		// Emission is off, so no particles appear until a script turns it on.
		go.AddComponent<ParticleEmitter>().emit = false;
		return go;
	}

	/// <summary>A piece of terrainEnum: at (x, y) its surface is at y from x on; ramps climb in 20 small steps.</summary>
	static GameObject Terrain(string name, terrainEnum piece, float x, float y)
	{
		GameObject go = Make(name, "Terrain", x, y);
		go.AddComponent<MeshRenderer>();
		float w = pieceWidth[(int)piece], rise = pieceRise[(int)piece];
		// A flat piece is one box from x 0 to w, with its top at y 0 and 10 deep. A ramp is 20
		// boxes each w/20 wide, where box i tops at rise*(i+1)/20. For width 10 and rise 1 the
		// first box is centred at x 0.25 with its top at 0.05, and the last tops at 1.
		if (rise == 0) Box(go, w / 2, -5, w, 10, false);
		else for (int i = 0; i < 20; i++) Box(go, (i + 0.5f) * w / 20, rise * (i + 1) / 20 - 5, w / 20, 10, false);
		return go;
	}

	/// <summary>Scenery that pops when the knight runs through it fast (AmbientPickupScript_LC): it spawns its own
	/// effects then, so the pickup's effects on any touch are off.</summary>
	static AmbientPickupScript_LC Ambient(string name, float height)
	{
		// The object is placed at x -200, far left of where the player starts.
		GameObject go = Make(name, "Pickup", -200, 0);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ParticleEmitter>().emit = false;
		// A trigger from the ground up: centred at height/2, it spans y 0 to height.
		Box(go, 0, height / 2, 2, height, true);
		AmbientPickupScript_LC ambient = go.AddComponent<AmbientPickupScript_LC>();
		ambient.spawnFxOnPickup = false;
		ambient.hideMeshOnPickup = false;
		return ambient;
	}

	static ObstacleScript_LC Obstacle(string name, bool isRock)
	{
		GameObject go = Make(name, "ObstacleDamage", -200, 0);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ParticleEmitter>().emit = false;
		// A rock is a 1.5 box centred on its origin. A spike trap is 0.5 tall and centred at 0.25,
		// so it spans y 0 to 0.5.
		Box(go, 0, isRock ? 0 : 0.25f, 1.5f, isRock ? 1.5f : 0.5f, true);
		ObstacleScript_LC obstacle = go.AddComponent<ObstacleScript_LC>();
		obstacle.isRock = isRock;
		return obstacle;
	}

	static PickupScript_LC Pickup(string name, bool isMeat)
	{
		GameObject go = Make(name, "Pickup", 0, 0);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ParticleEmitter>().emit = false;
		Box(go, 0, 0, 1, 1, true);
		PickupScript_LC pickup = go.AddComponent<PickupScript_LC>();
		pickup.isMeat = isMeat;
		// Exactly one of meat and heart is set.
		pickup.isHeart = !isMeat;
		pickup.myPointVal = 1;
		return pickup;
	}

	static GameObject Squib(string name, AudioClip clip)
	{
		// The squib is built in the scene and handed to Scene.Prefab, whose result is returned.
		// The clip may be null, as it is for headRollerFX.
		GameObject go = Make(name, "Squib", 0, 0);
		go.AddComponent<AudioSource>().clip = clip;
		go.AddComponent<ParticleEmitter>().emit = false;
		SquibScript squib = go.AddComponent<SquibScript>();
		squib.usePlayerVelocityX = true;
		squib.randomPitchAmount = 0.2f;
		return Scene.Prefab(go);
	}

	/// <summary>The castle scenes: castle 0 is inflated, 1 cardboard, 2 propped; 1 and 2 have a second effect.</summary>
	static GameObject Castle(int castleNum)
	{
		// The castle is placed at x -500, with a 4 by 10 trigger spanning x 0 to 4 and y 0 to 10
		// from its origin.
		GameObject go = Make("castle", "Castle", -500, 0);
		go.AddComponent<MeshRenderer>();
		Box(go, 2, 5, 4, 10, true);
		CastleScript_LC castle = go.AddComponent<CastleScript_LC>();
		castle.castleNum = castleNum;
		// An empty array rather than null.
		castle.connectedCastlePieces = new GameObject[0];
		castle.fxObj = Emitter("castleFX", go);
		if (castleNum > 0) castle.fxObjB = Emitter("castleFXB", go);
		// The falling animation sits on a child, with the clip named castleFall.
		Make("castleAnim", "Untagged", 0, 0, go).AddComponent<Animation>().clip = "castleFall";
		return go;
	}

	static void Wizard()
	{
		// The wizard carries the Castle tag too, though it has no CastleScript_LC.
		GameObject wizard = Make("wizard", "Castle", -520, 0);
		wizard.AddComponent<ParticleEmitter>().emit = false;
		Make("wizardAnim", "Untagged", 0, 0, wizard).AddComponent<Animation>();
	}

	static GameObject Hud(Type script)
	{
		// This is the text-mesh prefab given to the HUD; the _TEXT_CONTAINER object is only made
		// by name here.
		GameObject textMesh = Scene.Prefab(Make("TextMesh", "Untagged", 0, 0));
		textMesh.AddComponent<tk2dTextMesh>();
		Make("_TEXT_CONTAINER", "Untagged", 0, 0);
		GameObject hud = Make("HUD", "HUD", 0, 0);
		// The script type must derive from HUDParentScript, or the cast on the next line throws
		// InvalidCastException.
		hud.AddComponent<AudioSource>();
		((HUDParentScript)hud.AddComponent(script)).textMeshPrefab = textMesh;
		return hud;
	}

	/// <summary>The knight runner, played as an Android device with OpenFeint on and the slide-out gamepad
	/// open, so keys play too.</summary>
	public static void Lc(int level, int objective)
	{
		Scene.Clear();
		// Screen, platform, OpenFeint and gravity are globals set before the build, so the scripts
		// see them when they start.
		Screen.SetResolution(800, 480, true);
		Application.platform = RuntimePlatform.Android;
		OpenFeint.enabled = true;
		Physics.gravity = new Vector3(0, -50, 0);
		// Level names the scripts may load map to builders, so loading a castle scene builds that
		// castle in code.
		Scene.levels["LC_castle_inflated"] = () => Castle(0);
		Scene.levels["LC_castle_cardboard"] = () => Castle(1);
		Scene.levels["LC_castle_propped"] = () => Castle(2);
		Scene.levels["LC_wizard"] = Wizard;
		// The build runs inside Scene.Load, with level and objective captured.
		Scene.Load(() => BuildLc(level, objective));
	}

	static void BuildLc(int level, int objective)
	{
		AudioClip[] clips = new AudioClip[14];
		// Clip i is named after soundEnum value i, so clips[(int)soundEnum.X] is the clip for X,
		// as the squibs below use.
		for (int i = 0; i < clips.Length; i++) clips[i] = new AudioClip(((soundEnum)i).ToString());

		GameObject main = Make("MainGameObj", "MainGameObj", 0, 0);
		main.AddComponent<AudioSource>();
		MainScript_LC mainScript = main.AddComponent<MainScript_LC>();
		mainScript.audioClips = clips;
		GameObject[] music = new GameObject[4];
		string[] tracks = { "music_regular", "music_fast", "music_title", "music_levelFinished" };
		for (int i = 0; i < 4; i++)
		{
			// The four tracks are children of MainGameObj tagged Music. The order of tracks fixes
			// which field below gets each one.
			music[i] = Make(tracks[i], "Music", 0, 0, main);
			music[i].AddComponent<AudioSource>().clip = new AudioClip(tracks[i]);
		}
		mainScript.musicObj_regular = music[0];
		mainScript.musicObj_fast = music[1];
		mainScript.musicObj_lameTitle = music[2];
		mainScript.musicObj_levelFinished = music[3];

		// The player starts at (2, 1), so its 1 by 1.8 box ends 0.1 above the starting ground,
		// whose top is at y 0.
		GameObject player = Make("Player", "Player", 2, 1);
		player.AddComponent<Rigidbody>();
		Box(player, 0, 0, 1, 1.8f, false);
		player.AddComponent<AudioSource>();
		player.AddComponent<TrailRenderer>();
		PlayerScript_LC knight = player.AddComponent<PlayerScript_LC>();
		knight.fallDeathHeight = -15;
		knight.fireEmitterObj = Emitter("fireEmitter", player);
		knight.dustEmitterObj = Emitter("dustEmitter", player);
		knight.attackEmitterObj = Emitter("attackEmitter", player);
		knight.boostAttackEmitterObj = Emitter("boostAttackEmitter", player);
		knight.boostTrailEmitterObj = Make("boostTrail", "Untagged", 0, 0, player);
		knight.boostTrailEmitterObj.AddComponent<TrailRenderer>();
		knight.trailEmitterObj = Make("trail", "Untagged", 0, 0, player);
		knight.trailEmitterObj.AddComponent<TrailRenderer>();
		knight.knightAnimObj = Make("knight", "Untagged", 0, 0.5f, player);
		knight.horseAnimObj = Make("horse", "Untagged", 0, -0.5f, player);
		foreach (GameObject mesh in new[] { knight.knightAnimObj, knight.horseAnimObj })
		{
			mesh.AddComponent<Animation>();
			mesh.AddComponent<MeshRenderer>();
		}
		// The attack hitbox sits 0.5 ahead as a 3 by 3 trigger and starts inactive.
		knight.attackCollisionObj = Make("attackHitbox", "PlayerCollision", 0.5f, 0, player);
		Box(knight.attackCollisionObj, 0, 0, 3, 3, true);
		knight.attackCollisionObj.active = false;
		knight.jumpAudioClip = new AudioClip("jump");
		knight.attackAudioClip = new AudioClip("attack");
		knight.boostAudioClip = new AudioClip("boost");
		knight.deathGenericFX = Squib("deathGenericFX", clips[(int)soundEnum.PLAYER_SPIKE_HIT]);
		knight.deathTerrainFX = Squib("deathTerrainFX", clips[(int)soundEnum.PLAYER_TERRAIN_HIT]);
		// The head roller has no sound, but it gets its own rigidbody and box, added to the object
		// Squib returned.
		knight.headRollerFX = Squib("headRollerFX", null);
		knight.headRollerFX.AddComponent<Rigidbody>();
		Box(knight.headRollerFX, 0, 0, 0.5f, 0.5f, false);

		GameObject cam = Make("MainCamera", "MainCamera", 10, 4);
		// Make gives z 0, and the world position is then reset to put the camera back at z -20.
		cam.transform.position = new Vector3(10, 4, -20);
		cam.AddComponent<Camera>();
		CameraScript_LC camScript = cam.AddComponent<CameraScript_LC>();
		camScript.dollyGameObj = Make("dolly", "Untagged", 0, 0, cam);
		camScript.camGameObj = Make("gameCamera", "Untagged", 0, 0, camScript.dollyGameObj);
		camScript.bgCamGameObj = Make("backgroundCamera", "Untagged", 0, 0, cam);
		camScript.bgCamGameObj_B = Make("backgroundCameraB", "Untagged", 0, 0, cam);
		camScript.textMeshesCamGameObj = Make("textMeshCamera", "Untagged", 0, 0, cam);
		camScript.skyboxCam = Make("skyboxCamera", "Untagged", -100, 0, cam);
		// The HUD camera has no parent and sits at y 1000, apart from the course.
		camScript.hudCamGameObj = Make("hudCamera", "Untagged", 0, 1000);
		// Five cameras get a 30 degree field of view. The skybox and dolly objects get no Camera.
		foreach (GameObject c in new[] { camScript.camGameObj, camScript.bgCamGameObj, camScript.bgCamGameObj_B, camScript.textMeshesCamGameObj, camScript.hudCamGameObj })
			c.AddComponent<Camera>().fieldOfView = 30;
		camScript.hudCamGameObj.camera.orthographic = true;

		HUDScript_LC hud = Hud(typeof(HUDScript_LC)).GetComponent<HUDScript_LC>();
		hud.currentLevel = level;
		// Level and objective come from the command line through Lc.
		hud.currentObjective = objective;
		// The gamepad counts as open, so keys and joystick are polled.
		hud.xperiaOpen = true;
		hud.princessClip = new AudioClip("princess");

		GameObject chest = Make("chest", "Pickup", 0, 0);
		chest.AddComponent<MeshRenderer>();
		chest.AddComponent<ParticleEmitter>();
		// The rigidbody is kinematic, so gravity does not move the chest.
		chest.AddComponent<Rigidbody>().isKinematic = true;
		Box(chest, 0, 0, 1.5f, 1.5f, true);
		ChestPickupScript_LC chestScript = chest.AddComponent<ChestPickupScript_LC>();
		chestScript.autoMoveSpeed = 1;
		chestScript.hideMeshOnPickup = false;
		Make("chestAnim", "Untagged", 0, 0, chest).AddComponent<Animation>();
		GameObject chicken = Make("chicken", "Squib", 0, 0);
		chicken.AddComponent<Rigidbody>();
		chicken.AddComponent<ConstantForce>();
		Box(chicken, 0, 0, 1, 1, false);
		RollerSquibScript roller = chicken.AddComponent<RollerSquibScript>();
		roller.chickenNum = 1;
		// The chicken has a constant force and downForce -20. Its two meshes are emitters that
		// also get renderers.
		roller.downForce = -20;
		roller.meshA = Emitter("chickenA", chicken);
		roller.meshB = Emitter("chickenB", chicken);
		roller.meshA.AddComponent<MeshRenderer>();
		roller.meshB.AddComponent<MeshRenderer>();
		ObjectsController_LC objects = Make("ObjectsController", "Untagged", 0, 0).AddComponent<ObjectsController_LC>();
		// The chest, the chicken and both pickups are built in the scene, then made prefabs for
		// the controller.
		objects.chestPrefab = Scene.Prefab(chest);
		objects.chickenPrefab = Scene.Prefab(chicken);
		objects.attackPickupPrefab = Scene.Prefab(Pickup("meat", true).gameObject);
		objects.heartPrefab = Scene.Prefab(Pickup("heart", false).gameObject);

		GameObject generator = Make("RandomLevelGenerator", "Untagged", 0, 0);
		RandomLevelGeneratorScript_LC gen = generator.AddComponent<RandomLevelGeneratorScript_LC>();
		gen.terrainList = new UnityEngine.Object[pieceWidth.Length];
		// One terrain prefab is made per terrainEnum value, with index i holding piece i, each
		// built at (0, 0).
		for (int i = 0; i < pieceWidth.Length; i++) gen.terrainList[i] = Scene.Prefab(Terrain(((terrainEnum)i).ToString(), (terrainEnum)i, 0, 0));
		// There are no other objects, and the only castle prefab is castle 0.
		gen.objList = new UnityEngine.Object[0];
		gen.castleList = new UnityEngine.Object[] { Scene.Prefab(Castle(0)) };
		gen.startingTerrainObj = Make("startingTerrain", "Terrain", 35, 0);
		// The start ground's box is centred at world x 7.5 and is 75 wide, so it runs from x -30
		// to 45 with its top at y 0.
		Box(gen.startingTerrainObj, -27.5f, -5, 75, 10, false);
		gen.triggerObj = Make("TriggerVolume_GenerateLevelSection", "Untagged", 35, 0);
		// The trigger at x 35 is 100 tall, so the player crosses it at any height. Its script
		// points back at the generator object.
		Box(gen.triggerObj, 0, 0, 1, 100, true);
		gen.triggerObj.AddComponent<TrigScript_GenerateLevelSection>().myObj = generator;
		// An AutoBoost pad at x 15, 1 wide and 2 tall.
		Box(Make("autoBoostPad", "AutoBoost", 15, 1), 0, 0, 1, 2, true);
		GameObject camTrigger = Make("cameraTrigger", "Untagged", 25, 0);
		Box(camTrigger, 0, 0, 1, 100, true);
		NinjaCamTrigScript camChange = camTrigger.AddComponent<NinjaCamTrigScript>();
		// At x 25 this trigger sets x distance 10, z distance -2, ortho size 8 and rotation 2 on
		// entry.
		camChange.setXDistanceOnEnter = camChange.setZDistanceOnEnter = camChange.setOrthoSizeOnEnter = camChange.setRotationOnEnter = true;
		camChange.targetXDistance = 10;
		camChange.targetZDistance = -2;
		camChange.targetOrthoSize = 8;
		camChange.targetRot = 2;

		// These are spare pieces A to C, each kept at x -200.
		foreach (string abc in new[] { "A", "B", "C" })
		{
			Terrain("capLeft" + abc, terrainEnum.CLTEN, -200, 0);
			Terrain("capRight" + abc, terrainEnum.CRTEN, -200, 0);
			Terrain("rampUp" + abc, terrainEnum.RAMPUP, -200, 0);
			Terrain("rampDown" + abc, terrainEnum.RAMPDOWN, -200, 0);
		}
		foreach (string ab in new[] { "A", "B" })
		{
			Obstacle("spiketrap" + ab, false);
			Obstacle("rock" + ab, true);
			Ambient("haystack" + ab, 2).isHay = true;
			Make("windmill" + ab, "Environment", -200, 0).AddComponent<MeshRenderer>();
		}
		Ambient("cornA", 2).isCorn = true;
		Ambient("hutA", 4).isHut = true;
		AmbientPickupScript_LC scarecrow = Ambient("scarecrowA", 3);
		scarecrow.isScarecrow = true;
		scarecrow.myAnimObj = Make("scarecrowAnim", "Untagged", 0, 0, scarecrow.gameObject);
		scarecrow.myAnimObj.AddComponent<Animation>();
		foreach (string name in new[] { "barnA", "bush1", "bush2", "grass1", "grass2", "grass3" })
			Make(name, "Environment", -200, 0).AddComponent<MeshRenderer>();

		// Achievement and leaderboard scripts, each on its own object.
		Make("AchievementClass", "Untagged", 0, 0).AddComponent<AchievementClass>();
		Make("LeaderboardClass", "Untagged", 0, 0).AddComponent<LeaderboardClass>();
		GameObject store = Make("PurchaseListeners", "Untagged", 0, 0);
		store.AddComponent<IABAndroidEventListener_LC>();
		// Both store listeners share one object.
		store.AddComponent<StoreKitEventListener_LC>();
	}

	/// <summary>A short course for the gravity-flip scripts: floor and ceiling, three checkpoints (the first at the
	/// start), pickups, a Death block, a death volume under the ceiling, and a drop at the end.</summary>
	public static void Ninja()
	{
		Scene.Clear();
		Screen.SetResolution(800, 480, true);
		Scene.Load(() =>
		{
			Make("MainGameObj", "MainGameObj", 0, 0);
			// The floor runs from x -5 to 125 with its top at y 0, so the course drops off past x
			// 125. The ceiling's underside is at y 8.
			Box(Make("floor", "Untagged", 0, 0), 60, -0.5f, 130, 1, false);
			Box(Make("ceiling", "Untagged", 0, 0), 60, 8.5f, 130, 1, false);
			// The 1 by 1 player at y 0.5 rests on the floor.
			GameObject player = Make("Player", "Player", 2, 0.5f);
			player.AddComponent<Rigidbody>();
			player.AddComponent<MeshRenderer>();
			Box(player, 0, 0, 1, 1, false);
			NinjaPlayerScript ninja = player.AddComponent<NinjaPlayerScript>();
			ninja.fallDeathHeight = -10;
			// The death effect is an emitter with no parent, made a prefab.
			ninja.deathFX = Scene.Prefab(Emitter("deathFX", null));
			for (int id = 1; id <= 3; id++)
			{
				// Checkpoint 1 is at the start, x 2, and the others are at id*40-35, giving 45 and
				// 85. Each is an 8 tall trigger centred at y 4, spanning floor to ceiling.
				GameObject checkpoint = Make("checkpoint" + id, "Checkpoint", id == 1 ? 2 : id * 40 - 35, 4);
				Box(checkpoint, 0, 0, 1, 8, true);
				checkpoint.AddComponent<NinjaCheckpointScript>().checkpointID = id;
			}
			// The pickups sit on the floor at x 15, 25, 55 and 65.
			foreach (float x in new float[] { 15, 25, 55, 65 })
			{
				GameObject pickup = Make("pickup" + x, "Pickup", x, 0.5f);
				pickup.AddComponent<MeshRenderer>();
				Box(pickup, 0, 0, 1, 1, true);
				pickup.AddComponent<NinjaPickupScript>();
			}
			// A solid Death-tagged block at x 35 stands on the floor.
			Box(Make("deathBlock", "Death", 35, 0.5f), 0, 0, 1, 1, false);
			// A 2 by 2 trigger at x 75 spans y 6 to 8, just under the ceiling.
			GameObject deathVolume = Make("deathVolume", "Untagged", 75, 7);
			Box(deathVolume, 0, 0, 2, 2, true);
			deathVolume.AddComponent<NinjaDeathTrigScript>();
			Hud(typeof(HUDScript_Ninja)).GetComponent<HUDScript_Ninja>().LargeTextStyle = new GUIStyle();
			GameObject cam = Make("MainCamera", "MainCamera", 10, 4);
			CameraScript_LC camScript = cam.AddComponent<CameraScript_LC>();
			// The camera script is off, and only its HUD camera object is given.
			camScript.enabled = false;
			camScript.hudCamGameObj = Make("hudCamera", "Untagged", 0, 1000);
		});
	}

	/// <summary>iTween's samples: a cube that moves, a cube that turns, and the info text.</summary>
	public static void Samples()
	{
		Scene.Clear();
		Screen.SetResolution(800, 480, true);
		Scene.Load(() =>
		{
			// Two cubes at x -2 and 2 and an info object at the origin each get their sample
			// script.
			Make("moveCube", "Untagged", -2, 0).AddComponent<MoveSample>();
			Make("rotateCube", "Untagged", 2, 0).AddComponent<RotateSample>();
			Make("sampleInfo", "Untagged", 0, 0).AddComponent<SampleInfo>();
		});
	}
}

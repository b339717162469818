// The knight runner's jobs (lc), played through the example's scene.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every fact starts a fresh knight scene with Play.Knight, drives it through clicks, key presses,
/// taps and single frames, then checks game state, sound sources and on-screen text. Distances are
/// x positions along the run, and times are passed as seconds of play.
/// </summary>
public class KnightTests
{
	/// <summary>
	/// Returns the AudioSource on the named music object, so a test can check which track is
	/// playing or how loud it is.
	/// </summary>
	static AudioSource Music(string track) { return GameObject.Find(track).audio; }

	[Fact]
	public void Job01_menu_starts_helps_options_pauses_and_resumes()
	{
		// Title music must already be playing right after start, before any button is clicked.
		Play.Knight();
		Assert.True(Play.Main.audioLoaded);
		Assert.True(Music("music_title").isPlaying);
		Play.Click("Help");
		Assert.Equal((int)GAMESTATE.HELP, Play.State);
		Play.Click("Back");
		Play.Click("Options");
		Assert.Equal((int)GAMESTATE.OPTIONS, Play.State);
		Play.Click("Back");
		// Play leaves the game in RESUME_GAME with the regular track on; only Start moves it on to
		// MAIN_GAME.
		Play.Click("Play");
		Assert.Equal((int)GAMESTATE.RESUME_GAME, Play.State);
		Assert.True(Music("music_regular").isPlaying);
		Play.Click("Start");
		Assert.Equal((int)GAMESTATE.MAIN_GAME, Play.State);
		Play.Click("Pause");
		Assert.Equal((int)GAMESTATE.PAUSED, Play.State);
		// The pause is checked through Time.timeScale as well as the state, so the game clock must
		// actually stop, not only the state value change.
		Assert.Equal(0, Time.timeScale);
		Play.Click("Resume");
		Play.Click("Start");
		Assert.Equal((int)GAMESTATE.MAIN_GAME, Play.State);
		// A tap at (20, 20), near the screen's corner, is expected to pause the running game
		// within a tenth of a second, like the Pause button does.
		Input.Tap(20, 20);
		Play.Seconds(0.1f);
		Assert.Equal((int)GAMESTATE.PAUSED, Play.State);
	}

	[Fact]
	public void Job02_options_mute_and_are_kept_at_quit()
	{
		Play.Knight();
		Play.Click("Options");
		// Button labels carry the current setting, so clicking "Music: On" is what turns the music
		// off.
		Play.Click("Music: On");
		Assert.False(Music("music_title").isPlaying);
		Play.Click("Sound: On");
		// Turning sound off silences only the Player's source; MainGameObj's volume stays at 1.
		Assert.Equal(0, GameObject.Find("Player").audio.volume);
		Assert.Equal(1, GameObject.Find("MainGameObj").audio.volume);
		// Restarting with keepPrefs keeps the saved settings, so both must come back off and the
		// title music must stay silent.
		Scene.Quit();
		Play.Knight(keepPrefs: true);
		Assert.False(Play.Main.GetMusicEnabled());
		Assert.False(Play.Main.GetSoundEnabled());
		Assert.False(Music("music_title").isPlaying);
	}

	[Fact]
	public void Job03_speed_builds_scores_distance_and_switches_the_music()
	{
		Play.Knight();
		Play.Run();
		Play.Seconds(1);
		// After one second of running, the minimum forward speed is expected between 5.5 and 7.5.
		Assert.InRange(Play.Player.GetForwardSpeedMin(), 5.5f, 7.5f);
		Assert.True(Play.Player.GetScore() > 0);
		// At 30 the fast track replaces the regular one. At 27.5 the fast track stays on, and only
		// at 27 does the regular track return.
		Play.Player.SetForwardSpeedMin(30);
		Scene.Run(1);
		Assert.True(Music("music_fast").isPlaying);
		Assert.False(Music("music_regular").isPlaying);
		Play.Player.SetForwardSpeedMin(27.5f);
		Scene.Run(1);
		Assert.True(Music("music_fast").isPlaying);
		Play.Player.SetForwardSpeedMin(27);
		Scene.Run(1);
		Assert.True(Music("music_regular").isPlaying);
		Assert.False(Music("music_fast").isPlaying);
		// Starting at 39.99, half a second of running ends at exactly 40: the speed keeps building
		// but stops at 40.
		Play.Player.SetForwardSpeedMin(39.99f);
		Play.Seconds(0.5f);
		Assert.Equal(40, Play.Player.GetForwardSpeedMin());
	}

	/// <summary>Runs frame by frame; the highest the knight gets.</summary>
	static float Top(float seconds)
	{
		float top = float.MinValue;
		// One pass per frame at 60 frames a second, so Top(1) runs 60 frames; top starts at
		// float.MinValue so the first frame's height always counts.
		for (int i = 0; i < seconds * 60; i++)
		{
			Scene.Run(1);
			top = System.Math.Max(top, Play.Position.y);
		}
		return top;
	}

	[Fact]
	public void Job04_jumps_twice_release_cuts_the_rise_and_holding_glides()
	{
		Play.Knight();
		Play.Run();
		Play.Seconds(0.5f);
		// Heights are measured from the standing y, taken after half a second of running.
		float ground = Play.Position.y;
		Play.Press("UpArrow");
		// A press without holding gives a short jump; tapped is its peak over the following
		// second, after which the jump must be available again.
		float tapped = Top(1) - ground;
		Assert.True(Play.Player.IsJumpAvailable());
		Input.Hold("UpArrow");
		float held = Top(0.8f) - ground;
		// Holding UpArrow must peak at least one unit higher than the tap; the message shows both
		// heights if it does not.
		Assert.True(held > tapped + 1, held + " vs " + tapped);
		Play.Seconds(0.2f);
		// Still holding after the peak, the fall speed is expected between -11.3 and -11.2, slower
		// than the -15 reached below without holding.
		Assert.InRange(Play.Velocity.y, -11.3f, -11.2f);
		Input.Release("UpArrow");
		Play.Seconds(0.1f);
		Assert.True(Play.Player.IsJumpAvailable());
		// Two taps at (100, 400) 0.3 s apart: the second is a jump in the air, so vertical speed
		// goes above 10 and no jump is left.
		Input.Tap(100, 400);
		Play.Seconds(0.3f);
		Input.Tap(100, 400);
		Scene.Run(1);
		Assert.True(Play.Velocity.y > 10);
		Assert.False(Play.Player.IsJumpAvailable());
		// fastest starts at 0 and keeps the lowest vertical speed over 90 frames; the free fall
		// must reach -15 to one decimal place, and landing gives the jump back.
		float fastest = 0;
		for (int i = 0; i < 90; i++)
		{
			Scene.Run(1);
			fastest = System.Math.Min(fastest, Play.Velocity.y);
		}
		Assert.Equal(-15, fastest, 1);
		Assert.True(Play.Player.IsJumpAvailable());
	}

	[Fact]
	public void Job05_attack_guards_and_hops_meat_boosts_and_the_pad_boosts_free()
	{
		Play.Knight();
		Play.Run();
		// At x 15.5 the knight is boosted for more than a second with an attack hitbox out and no
		// stored boost power; 1.5 s later the hitbox is gone.
		Play.RunTo(15.5f);
		Assert.True(Play.Player.GetBoostTime() > 1);
		Assert.Equal(0, Play.Player.GetNumBoostPower());
		Assert.NotNull(GameObject.Find("attackHitbox"));
		Play.Seconds(1.5f);
		Assert.Null(GameObject.Find("attackHitbox"));
		Play.Press("LeftArrow");
		// The LeftArrow attack sets an attack time between 0.5 and 0.6 and lifts the knight into a
		// hop.
		Assert.InRange(Play.Player.GetAttackTime(), 0.5f, 0.6f);
		Assert.True(Play.Velocity.y > 0);
		// Meat placed 3 units ahead and one unit up is picked up within a second and stores one
		// boost power.
		Play.Place("attackPickup", Play.Position.x + 3, 1);
		Play.Seconds(1);
		Assert.Equal(1, Play.Player.GetNumBoostPower());
		float speed = Play.Player.GetForwardSpeedMin();
		// RightArrow spends the stored power: boost time above 1 second, speed up by 3 to 3.1 over
		// the value before, trail enabled and the hitbox back.
		Play.Press("RightArrow");
		Assert.Equal(0, Play.Player.GetNumBoostPower());
		Assert.True(Play.Player.GetBoostTime() > 1);
		Assert.InRange(Play.Player.GetForwardSpeedMin() - speed, 3, 3.1f);
		Assert.True(Play.Get<TrailRenderer>("boostTrail").enabled);
		Assert.NotNull(GameObject.Find("attackHitbox"));
	}

	[Fact]
	public void Job06_obstacles_break_and_an_unguarded_hit_costs_health_speed_and_combo()
	{
		Play.Knight();
		Play.Run();
		// rockA sits at x 6, y 0.85 in the knight's path. The loop stops on the frame health
		// drops, or after 300 frames, and speed keeps the value from the frame before the hit.
		Play.Place("rockA", 6, 0.85f);
		float speed = 0;
		for (int i = 0; i < 300 && Play.Player.GetHealth() == 3; i++)
		{
			speed = Play.Player.GetForwardSpeedMin();
			Scene.Run(1);
		}
		Assert.Equal(2, Play.Player.GetHealth());
		// An unguarded hit leaves 60 percent of the speed plus up to 0.15 gained afterwards; for
		// example, 10 before the hit must read 6 to 6.15. It also clears the combo and hides the
		// rock.
		Assert.InRange(Play.Player.GetForwardSpeedMin(), speed * 0.6f, speed * 0.6f + 0.15f);
		Assert.Equal(0, Play.Player.GetNumSmashCombos());
		Assert.False(Play.Get<MeshRenderer>("rockA").enabled);
		// The spike trap 4 units ahead is met during an attack started 0.4 s later, so health
		// stays at 2, the combo counts 1 and the score gains 250 to 270 within 0.3 s.
		Play.Place("spiketrapB", Play.Position.x + 4);
		Play.Seconds(0.4f);
		Play.Press("LeftArrow");
		int score = Play.Player.GetScore();
		Play.Seconds(0.3f);
		Assert.Equal(2, Play.Player.GetHealth());
		Assert.Equal(1, Play.Player.GetNumSmashCombos());
		Assert.InRange(Play.Player.GetScore() - score, 250, 270);
		Assert.Contains(GameObject.Find("MainGameObj").audio.played, c => c.name == "PLAYER_SPIKE_HIT");
		// A heart placed 3 ahead and one up restores health to 3 within a second.
		Play.Place("heartPickup", Play.Position.x + 3, 1);
		Play.Seconds(1);
		Assert.Equal(3, Play.Player.GetHealth());
	}

	/// <summary>
	/// True when the named object's audio has played a clip of that name; null entries in the
	/// played list are skipped.
	/// </summary>
	static bool Played(string gameObject, string clip) { return GameObject.Find(gameObject).audio.played.Any(c => c != null && c.name == clip); }

	/// <summary>
	/// True when any text mesh under _TEXT_CONTAINER shows exactly this text, which is how floating
	/// score texts are found.
	/// </summary>
	static bool FloatingText(string text)
	{
		return GameObject.Find("_TEXT_CONTAINER").GetComponentsInChildren<tk2dTextMesh>().Any(t => t.text == text);
	}

	[Fact]
	public void Job07_scenery_pops_only_fast_or_boosted_with_double_points_and_sounds()
	{
		Play.Knight();
		Play.Run();
		// The first haystack, at x 6, is passed without the HAY sound and stays visible, so this
		// contact does not pop it.
		Play.Place("haystackA", 6, 1.25f);
		Play.RunTo(8);
		Assert.False(Played("MainGameObj", "HAY"));
		Assert.True(Play.Get<MeshRenderer>("haystackA").enabled);
		// Farther along, the haystack, scarecrow and hut are all popped by x 28, each with its own
		// sound; the hay shows 100 points and the scarecrow plays its head-pop animation.
		Play.Place("haystackB", 18, 1.25f);
		Play.Place("scarecrowA", 21);
		Play.Place("hutA", 25);
		Play.RunTo(28);
		Assert.True(Played("MainGameObj", "HAY"));
		Assert.True(FloatingText("100"));
		Assert.True(Play.Get<Animation>("scarecrowAnim").IsPlaying("scarecrowHeadPop"));
		Assert.True(Played("MainGameObj", "SCARECROW"));
		Assert.True(Played("MainGameObj", "HUT"));
		Play.Seconds(0.8f);
		// Within 0.8 s the HUD plays the princess clip.
		Assert.True(Played("HUD", "princess"));
		// At speed 25, corn placed 4 ahead and 0.9 below the knight pops within 0.3 s with the
		// POPCORN sound and 50 points.
		Play.Player.SetForwardSpeedMin(25);
		Play.Place("cornA", Play.Position.x + 4, Play.Position.y - 0.9f);
		Play.Seconds(0.3f);
		Assert.True(Played("MainGameObj", "POPCORN"));
		Assert.True(FloatingText("50"));
	}

	[Fact]
	public void Job08_a_kicked_chest_pays_and_flies_and_seven_in_one_air_time_award_32()
	{
		// The tutorial level with the CHESTS objective asks for three chests.
		Play.Knight(LEVELS.TUTORIAL, objectiveEnum.CHESTS);
		Play.Run();
		Play.Seconds(0.5f);
		ObjectsController_LC objects = Play.Get<ObjectsController_LC>("ObjectsController");
		Assert.Equal(3, objects.GetNumChests());
		// A chest spawned 3 ahead; the loop waits up to 120 frames for the CHEST sound, and the
		// kick must pay 25 as bonus score.
		Assert.True(objects.SpawnChest(new Vector3(Play.Position.x + 3, 1, 0)));
		for (int i = 0; i < 120 && !Played("MainGameObj", "CHEST"); i++) Scene.Run(1);
		Assert.True(FloatingText("25"));
		Assert.Equal(25, Play.Player.GetBonusScore());
		Transform chest = GameObject.Find("chest(Clone)").transform;
		float chestX = chest.position.x, knightX = Play.Position.x;
		Play.Seconds(0.5f);
		// Over half a second the chest must travel at least 0.5 farther than the knight, so it was
		// kicked forward.
		Assert.True(chest.position.x - chestX > Play.Position.x - knightX + 0.5f);
		// The knight is lifted to y 100 and UpArrow is held, so it stays in the air for the whole
		// looting loop below.
		GameObject.Find("Player").transform.position = new Vector3(Play.Position.x, 100, 0);
		Input.Hold("UpArrow");
		Scene.Run(1);
		Assert.True(objects.SpawnChest(Play.Position + new Vector3(0, 10, 0)));
		Assert.True(objects.SpawnChest(Play.Position + new Vector3(0, 10, 0)));
		// Up to 40 rounds: every chest is moved onto the knight for one frame to be looted, the
		// rest are parked 10 units above, and 0.25 s passes. The loop stops as soon as that id
		// appears in unlocked.
		for (int i = 0; i < 40 && !OpenFeint.unlocked.Contains("1063142"); i++)
		{
			foreach (ChestPickupScript_LC c in GameObject.FindGameObjectsWithTag("Pickup").Select(g => g.GetComponent<ChestPickupScript_LC>()).Where(c => c != null))
				c.transform.position = Play.Position;
			Scene.Run(1);
			foreach (ChestPickupScript_LC c in GameObject.FindGameObjectsWithTag("Pickup").Select(g => g.GetComponent<ChestPickupScript_LC>()).Where(c => c != null))
				c.transform.position = Play.Position + new Vector3(0, 10, 0);
			Play.Seconds(0.25f);
		}
		Assert.True(Play.Get<AchievementClass>("AchievementClass").IsAchievementCompleted((int)awardEnum.CHESTS_LOOTED_IN_AIR_7));
	}

	[Fact]
	public void Job09_a_boosted_kick_throws_a_chicken_and_it_is_dropped_behind()
	{
		Play.Knight();
		Play.Run();
		ObjectsController_LC objects = Play.Get<ObjectsController_LC>("ObjectsController");
		// The default objective asks for two chickens; one more is spawned at x 22 and the knight
		// runs to x 21.5.
		Assert.Equal(2, objects.GetNumRollers());
		Assert.True(objects.SpawnRoller(new Vector3(22, 1, 0)));
		GameObject chicken = GameObject.Find("chicken(Clone)");
		Play.RunTo(21.5f);
		Assert.True(Played("MainGameObj", "CHICKEN_A") || Played("MainGameObj", "CHICKEN_B"));
		Assert.True(FloatingText("30"));
		// The kick throws the chicken faster forward than the knight and upward, with a chicken
		// clip and 30 points.
		Assert.True(chicken.rigidbody.velocity.x > Play.Velocity.x);
		Assert.True(chicken.rigidbody.velocity.y > 0);
		// Moved 16 units behind the knight, the chicken is deactivated within a single frame.
		chicken.transform.position = Play.Position - new Vector3(16, 0, 0);
		Scene.Run(1);
		Assert.False(chicken.active);
	}

	[Fact]
	public void Job10_the_generator_lays_sections_with_the_levels_objects()
	{
		// The ARMOR level's generator is set for three chests and no chickens.
		Play.Knight(LEVELS.ARMOR);
		Play.Run();
		RandomLevelGeneratorScript_LC generator = Play.Get<RandomLevelGeneratorScript_LC>("RandomLevelGenerator");
		Assert.Equal(3, generator.GetNumChestsToSpawn());
		Assert.Equal(0, generator.GetNumRollersToSpawn());
		bool terrain = false, rock = false, chest = false, pickup = false;
		// Up to 20 seconds of frames, stopping once all four are seen: more than two terrain
		// pieces past x 40, a rock or pickup moved past x 40, and a spawned chest.
		for (int i = 0; i < 60 * 20 && !(terrain && rock && chest && pickup); i++)
		{
			Scene.Run(1);
			terrain |= GameObject.FindGameObjectsWithTag("Terrain").Count(t => t.transform.position.x > 40) > 2;
			rock |= GameObject.Find("rockA").transform.position.x > 40 || GameObject.Find("rockB").transform.position.x > 40;
			chest |= GameObject.Find("chest(Clone)") != null;
			pickup |= GameObject.Find("attackPickup").transform.position.x > 40 || GameObject.Find("heartPickup").transform.position.x > 40;
		}
		Assert.True(terrain && rock && chest && pickup, terrain + " " + rock + " " + chest + " " + pickup);
		// The trigger that lays the next section must have moved beyond x 45, and nothing may have
		// logged an error.
		Assert.True(GameObject.Find("TriggerVolume_GenerateLevelSection").transform.position.x > 45);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void Job11_a_fall_kills_and_the_level_starts_again()
	{
		Play.Knight();
		Play.Run();
		Play.Seconds(1);
		// Dropping the knight to y -16 kills it within one frame, counts one death and spawns both
		// death effects.
		GameObject.Find("Player").transform.position = new Vector3(8, -16, 0);
		Scene.Run(1);
		Assert.True(Play.Player.isDead);
		Assert.Equal(1, Play.Player.GetNumDeaths());
		Assert.NotNull(GameObject.Find("deathGenericFX(Clone)"));
		Assert.NotNull(GameObject.Find("headRollerFX(Clone)"));
		// Still dead at 2.4 s and alive at 2.6 s, so the respawn falls between them: back at x 2
		// to 2.5, score 0, full health, still in MAIN_GAME.
		Play.Seconds(2.4f);
		Assert.True(Play.Player.isDead);
		Play.Seconds(0.2f);
		Assert.False(Play.Player.isDead);
		Assert.InRange(Play.Position.x, 2, 2.5f);
		Assert.Equal(0, Play.Player.GetScore());
		Assert.Equal(3, Play.Player.GetHealth());
		Assert.Equal((int)GAMESTATE.MAIN_GAME, Play.State);
		// A box collider tagged TerrainDeath at x 5, y 1 kills the knight on contact and spawns
		// the terrain death effect instead.
		GameObject wall = new GameObject("wall");
		wall.tag = "TerrainDeath";
		wall.transform.position = new Vector3(5, 1, 0);
		wall.AddComponent<BoxCollider>();
		Play.RunTo(3.9f);
		Play.Seconds(0.3f);
		Assert.True(Play.Player.isDead);
		Assert.NotNull(GameObject.Find("deathTerrainFX(Clone)"));
	}

	[Fact]
	public void Job11_on_a_challenge_level_death_ends_the_level()
	{
		Play.Knight(LEVELS.TUTORIAL, objectiveEnum.ENDLESS_POINTS);
		Play.Run();
		Play.Seconds(1);
		int score = Play.Player.GetScore();
		// Three damage kills outright. After 2.6 s the menu shows the finished-level screen with
		// the score from before the death, and the knight is no longer dead.
		Play.Player.DamagePlayer(3, 0);
		Assert.True(Play.Player.isDead);
		Play.Seconds(2.6f);
		Assert.Equal((int)GAMESTATE.MAIN_MENU, Play.State);
		Assert.True(Play.Hud.IsOnLevelFinishedScreen());
		Assert.True(Play.Shows("Score: " + score));
		Assert.False(Play.Player.isDead);
	}

	/// <summary>A level whose castle stands 60 units in, run until the knight hits it; before, if given, runs
	/// once the castle's distance is set, before the run to it.</summary>
	static void RunToTheCastle(LEVELS level, bool keepPrefs = false, System.Action before = null)
	{
		Play.Knight(level, objectiveEnum.POINTS, keepPrefs);
		Play.Run();
		// The distance is set after Run and before the hook, so the hook already sees a castle at
		// 60. The loop allows 20 seconds, and the assert fails if the castle was never hit.
		Play.Get<RandomLevelGeneratorScript_LC>("RandomLevelGenerator").SetCastleDistance(60);
		if (before != null) before();
		for (int i = 0; i < 60 * 20 && !Play.Player.IsCastleHit(); i++) Scene.Run(1);
		Assert.True(Play.Player.IsCastleHit());
	}

	[Fact]
	public void Job12_the_castle_ends_the_level_with_music_leaderboard_and_stats()
	{
		Play.Knight();
		// The first start only seeds totalDistanceRun with 84389. keepPrefs carries it into the
		// level run, so a total above 84439 shows that run's distance was added.
		PlayerPrefs.SetInt("totalDistanceRun", 84389);
		PlayerPrefs.Save();
		RunToTheCastle(LEVELS.BOSS, true, () =>
		{
			// The hook waits up to 600 frames for the castle to exist, then makes it hide its mesh
			// when broken, which is checked after the hit.
			for (int i = 0; i < 600 && GameObject.Find("castle") == null; i++) Scene.Run(1);
			Play.Get<CastleScript_LC>("castle").hideMeshOnBreak = true;
		});
		Assert.NotNull(GameObject.Find("wizard"));
		Assert.False(Play.Get<MeshRenderer>("castle").enabled);
		// The BOSS level ends on a 7.5 s timer. One second after the hit the knight has stopped
		// and a music track has faded below 0.3.
		Assert.Equal(7.5f, Play.Player.GetEndLevelTimerMax());
		Play.Seconds(1);
		Assert.Equal(0, Play.Velocity.x);
		Assert.True(Music("music_regular").volume < 0.3f || Music("music_fast").volume < 0.3f);
		// 1 s plus 7 s passes the 7.5 s timer. By then the menu shows "Level finished!" with its
		// music, the board holds only score plus bonus, and the total has grown.
		Play.Seconds(7);
		Assert.Equal((int)GAMESTATE.MAIN_MENU, Play.State);
		Assert.True(Play.Shows("Level finished!"));
		Assert.True(GameObject.Find("music_levelFinished").audio.isPlaying);
		Assert.Equal(new[] { Play.Player.GetScorePlusBonus() }, OpenFeint.scores["803916"]);
		Assert.True(PlayerPrefs.GetInt("totalDistanceRun") > 84389 + 50);
		Assert.Contains("1063122", OpenFeint.unlocked);
		Assert.Empty(Debug.errors);
		Play.Click("Menu");
		Assert.True(Play.Shows("Play"));
	}

	[Fact]
	public void Job12_the_wizard_explodes_on_the_last_demo_level()
	{
		RunToTheCastle(LEVELS.E3_DEMO_WIN);
		// This level ends on a 5 s timer with the wizard at 1.25 scale. The wizard explodes by 2.7
		// s with one particle burst and is gone after 8.8 s.
		Assert.Equal(5, Play.Player.GetEndLevelTimerMax());
		Assert.Equal(1.25f, GameObject.Find("wizard").transform.localScale.x);
		Play.Seconds(2.7f);
		Assert.True(Play.Get<Animation>("wizardAnim").IsPlaying("wizardExplode"));
		Assert.Equal(1, Play.Get<ParticleEmitter>("wizard").bursts);
		Play.Seconds(4);
		Assert.True(Played("HUD", "princess"));
		Play.Seconds(2.1f);
		Assert.Null(GameObject.Find("wizard"));

		// The second run removes LC_wizard from Scene.levels before the castle is reached, and the
		// level must still finish within 6 s without errors.
		RunToTheCastle(LEVELS.E3_DEMO_WIN, false, () => Scene.levels.Remove("LC_wizard"));
		Play.Seconds(6);
		Assert.True(Play.Shows("Level finished!"));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void Job13_the_camera_follows_and_its_trigger_changes_distance_size_and_turn()
	{
		Play.Knight();
		Play.Run();
		Play.Seconds(1);
		Transform cam = GameObject.Find("MainCamera").transform;
		Camera game = Play.Get<Camera>("gameCamera");
		// After one second the camera sits 8 units ahead of and 3 above the knight, and the field
		// of view widens as speed builds.
		Assert.Equal(8, cam.position.x - Play.Position.x, 1);
		Assert.Equal(3, cam.position.y - Play.Position.y, 1);
		float fov = game.fieldOfView;
		Play.Seconds(0.5f);
		Assert.True(game.fieldOfView > fov);
		// During a jump the camera lags, so its height above the knight drops below 3.
		Play.Press("UpArrow");
		Play.Seconds(0.5f);
		Assert.True(cam.position.y - Play.Position.y < 3);
		// Past the trigger near x 25: offset 10, size 8, a 2 degree tilt. The dolly's z is -2
		// minus speed times 0.0833; for example, speed 12 gives about -3.0.
		Play.RunTo(25);
		Play.Seconds(1);
		Assert.Equal(10, cam.position.x - Play.Position.x, 1);
		Assert.Equal(8, game.orthographicSize, 1);
		Assert.Equal(2, cam.eulerAngles.z, 1);
		Assert.Equal(-2 - Play.Player.GetForwardSpeedMin() * 0.0833f, GameObject.Find("dolly").transform.localPosition.z, 1);
		// The two background cameras follow the knight's height at 0.6 and 0.2 of it.
		Assert.Equal(Play.Position.y * 0.6f, GameObject.Find("backgroundCamera").transform.localPosition.y, 2);
		Assert.Equal(Play.Position.y * 0.2f, GameObject.Find("backgroundCameraB").transform.localPosition.y, 2);
		Play.Click("Pause");
		Play.Seconds(1);
		Assert.Equal(5, Play.Get<Camera>("hudCamera").orthographicSize, 1);
	}

	[Fact]
	public void Job14_the_hud_shows_the_run_its_floating_scores_and_messages()
	{
		// The header shows the level number, name and objective.
		Play.Knight(LEVELS.TUTORIAL, objectiveEnum.DESTRUCTION);
		Play.Run();
		Assert.True(Play.Shows("Level 1 TUTORIAL: DESTRUCTION"));
		Assert.True(Play.Shows("Health: 3/3") && Play.Shows("Boost: 0/3") && Play.Shows("Jump") && Play.Shows("Attack"));
		// rockB, smashed by an attack started at x 3.5, gives combo x1, bonus 250 of 1000 and a
		// floating "250".
		Play.Place("rockB", 6, 0.85f);
		Play.RunTo(3.5f);
		Play.Press("LeftArrow");
		Play.RunTo(5.5f);
		Assert.True(Play.Shows("Combo x1"));
		Assert.True(Play.Shows("Bonus: 250/1000"));
		Assert.True(Play.Shows("Score: " + Play.Player.GetScore()));
		// The floating text starts unrotated; over 0.7 s it must rise more than a unit and fade.
		tk2dTextMesh text = GameObject.Find("_TEXT_CONTAINER").GetComponentsInChildren<tk2dTextMesh>().First(t => t.text == "250");
		Assert.Equal(1, text.transform.localRotation.w, 3);
		float y = text.transform.position.y, alpha = text.color.a;
		Play.Seconds(0.7f);
		Assert.True(text.transform.position.y > y + 1);
		Assert.True(text.color.a < alpha);
		// A system message and the damage text "Ouch!" show in the next frame. "Ouch!" is gone
		// after 0.6 s, the system message 3.5 s after that.
		Play.Hud.AddSystemMessage("Hello knight");
		Play.Player.DamagePlayer(1, 0);
		Scene.Run(1);
		Assert.True(Play.Shows("Hello knight") && Play.Shows("Ouch!") && Play.Shows("Health: 2/3"));
		Play.Seconds(0.6f);
		Assert.False(Play.Shows("Ouch!"));
		Play.Seconds(3.5f);
		Assert.False(Play.Shows("Hello knight"));

		// The meshes gathered before the calls are the ones checked, so each of them must be set
		// moving again by one of the new texts, placed 4 units apart, and rise at least 0.5 in 0.2
		// s.
		tk2dTextMesh[] texts = GameObject.Find("_TEXT_CONTAINER").GetComponentsInChildren<tk2dTextMesh>();
		for (int i = 0; i < texts.Length; i++) Play.Hud.AddFloatingText("plain", new Vector3(0, 4 * i, 0), 0, 1);
		float[] ys = texts.Select(t => t.transform.position.y).ToArray();
		Play.Seconds(0.2f);
		for (int i = 0; i < texts.Length; i++) Assert.True(texts[i].transform.position.y > ys[i] + 0.5f);
	}

	[Fact]
	public void Job19_sounds_play_by_number_and_effects_sound_and_follow_the_player()
	{
		Play.Knight();
		Play.Run();
		// A sound played by its enum number is heard on MainGameObj.
		Play.Main.PlayThisSound((int)soundEnum.POPCORN);
		Assert.True(Played("MainGameObj", "POPCORN"));
		Play.Seconds(1);
		Play.Player.DamagePlayer(1, 0);
		// Speed is read before the frame in which the effect spawns. The effect plays the spike
		// clip at a pitch from 0.8 to 1.2 but not 1, emitting particles at 0.8 of that speed on x.
		float speed = Play.Velocity.x;
		Scene.Run(1);
		GameObject fx = GameObject.Find("deathGenericFX(Clone)");
		Assert.True(Played("deathGenericFX(Clone)", "PLAYER_SPIKE_HIT"));
		Assert.InRange(fx.audio.pitch, 0.8f, 1.2f);
		Assert.NotEqual(1, fx.audio.pitch);
		Assert.True(fx.particleEmitter.emit);
		Assert.Equal(speed * 0.8f, fx.particleEmitter.worldVelocity.x, 3);
	}
}

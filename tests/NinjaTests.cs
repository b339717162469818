// The gravity-flip scripts' jobs (ninja), played through the example's course.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every fact restarts the ninja course with Scenes.Ninja; positions along x mark the Death block,
/// the checkpoints and the pickups.
/// </summary>
public class NinjaTests
{
	/// <summary>
	/// Both are looked up on every read, so they follow the player across respawns.
	/// </summary>
	static NinjaPlayerScript Ninja { get { return Play.Get<NinjaPlayerScript>("Player"); } }
	static Vector3 Position { get { return GameObject.Find("Player").transform.position; } }

	static void Start()
	{
		Scenes.Ninja();
	}

	static void RunTo(float x)
	{
		// Stops at x or after 600 frames, so a stuck ninja ends the loop and the later asserts
		// fail instead of hanging.
		for (int i = 0; i < 600 && Position.x < x; i++) Scene.Run(1);
	}

	/// <summary>To x, over the Death block: up to the ceiling at 25, down again at 40.</summary>
	static void PastTheBlockTo(float x)
	{
		RunTo(25);
		Play.Press("Fire1");
		RunTo(40);
		Play.Press("Fire1");
		RunTo(x);
	}

	static void RunWhile(System.Func<bool> condition)
	{
		// Same 600-frame limit as RunTo, for any condition.
		for (int i = 0; i < 600 && condition(); i++) Scene.Run(1);
	}

	[Fact]
	public void Job20_fire_flips_gravity_on_a_surface_and_a_press_is_kept_briefly()
	{
		Start();
		Scene.RunSeconds(0.5f);
		// The ninja runs at 15 on x, and a press on the floor makes gravity point up.
		Assert.Equal(15, Ninja.rigidbody.velocity.x);
		Play.Press("Fire1");
		Assert.True(Physics.gravity.y > 0);
		// A press while rising, before the ceiling, does not flip: 0.3 s later the ninja rests at
		// y 7.5 with gravity still up.
		RunWhile(() => Position.y < 4);
		Play.Press("Fire1");
		Scene.RunSeconds(0.3f);
		Assert.Equal(7.5f, Position.y, 1);
		Assert.True(Physics.gravity.y > 0);
		// A press on the ceiling flips back down. Input.Press made just above the floor is kept
		// until landing, which then flips gravity up again.
		Play.Press("Fire1");
		RunWhile(() => Position.y > 1.2f);
		Input.Press("Fire1");
		Scene.RunSeconds(0.1f);
		Assert.True(Physics.gravity.y > 0);
		Assert.True(Ninja.rigidbody.velocity.y > 0);
		Scene.RunSeconds(0.5f);
		// Moved to y 4 in mid-air, gravity is back down within two frames and the run speed is
		// still 15.
		GameObject.Find("Player").transform.position = new Vector3(Position.x, 4, 0);
		Scene.Run(2);
		Assert.True(Physics.gravity.y < 0);
		Assert.Equal(15, Ninja.rigidbody.velocity.x);
	}

	[Fact]
	public void Job21_a_death_hides_the_ninja_for_a_second_then_it_is_back_at_the_checkpoint()
	{
		Start();
		// The first death comes at the block, x 33 to 35, and hides the mesh. It lasts between 0.9
		// and 1.1 s, then the ninja is back at x 2 to 4.
		RunWhile(() => !Ninja.isDead);
		Assert.InRange(Position.x, 33, 35);
		Assert.False(Play.Get<MeshRenderer>("Player").enabled);
		Scene.RunSeconds(0.9f);
		Assert.True(Ninja.isDead);
		Scene.RunSeconds(0.2f);
		Assert.False(Ninja.isDead);
		Assert.True(Play.Get<MeshRenderer>("Player").enabled);
		Assert.InRange(Position.x, 2, 4);
		PastTheBlockTo(50);
		// Falling to y -11 past x 50 is the second death, with the respawn near checkpoint2 at x
		// 45 to 47.
		GameObject.Find("Player").transform.position = new Vector3(50, -11, 0);
		Scene.RunSeconds(0.5f);
		Assert.Equal(2, Ninja.GetNumDeaths());
		Scene.RunSeconds(0.6f);
		Assert.InRange(Position.x, 45, 47);
		Scene.RunSeconds(0.8f);
		// A flip 0.8 s after that respawn runs into a death at x 72 to 76.
		Play.Press("Fire1");
		RunWhile(() => !Ninja.isDead);
		Assert.InRange(Position.x, 72, 76);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void Job22_the_first_entry_makes_a_checkpoint_current_and_saves_the_score()
	{
		Start();
		PastTheBlockTo(50);
		Assert.True(Play.Get<NinjaCheckpointScript>("checkpoint2").GetIsCurrentCheckpoint());
		// The score saved on entering checkpoint2 is restored when a later death respawns there,
		// undoing the points earned on the way to x 60.
		int saved = Ninja.GetScore();
		RunTo(60);
		Assert.True(Ninja.GetScore() > saved);
		Ninja.KillPlayer(0);
		Scene.RunSeconds(1.1f);
		Assert.Equal(saved, Ninja.GetScore());
		Assert.InRange(Position.x, 45, 47);
	}

	[Fact]
	public void Job23_pickups_score_once_and_come_back_at_a_respawn()
	{
		Start();
		RunTo(20);
		// pickup15 pays 50 and hides. After a death it shows again, and taking it again reads 50,
		// so the score went back to the start's value.
		Assert.Equal(50, Ninja.GetScore());
		Assert.False(Play.Get<MeshRenderer>("pickup15").enabled);
		RunWhile(() => !Ninja.isDead);
		Scene.RunSeconds(1.1f);
		Assert.True(Play.Get<MeshRenderer>("pickup15").enabled);
		RunTo(20);
		Assert.Equal(50, Ninja.GetScore());
	}

	[Fact]
	public void Job24_the_hud_shows_score_deaths_and_defeat_and_cheats_move_between_checkpoints()
	{
		Start();
		RunWhile(() => !Ninja.isDead);
		Assert.True(Play.Shows("You were defeated!!!") && Play.Shows("Deaths: 1") && Play.Shows("Score: " + Ninja.GetScore()));
		// The FPS value is drawn as a button whose trimmed text equals GetFPS.
		Assert.Contains(GUI.drawn, d => d.button && d.text.Trim() == "" + Play.Get<HUDScript_Ninja>("HUD").GetFPS());
		Scene.RunSeconds(1.1f);
		PastTheBlockTo(65);
		Scene.RunSeconds(0.5f);
		Assert.False(Play.Shows("You were defeated!!!"));
		// CheatRight moves to checkpoint3 near x 86 and makes it current; CheatLeft goes back near
		// x 46.
		Play.Press("CheatRight");
		Scene.RunSeconds(1.1f);
		Assert.InRange(Position.x, 85, 87);
		Assert.True(Play.Get<NinjaCheckpointScript>("checkpoint3").GetIsCurrentCheckpoint());
		Play.Press("CheatLeft");
		Scene.RunSeconds(1.1f);
		Assert.InRange(Position.x, 45, 47);
	}
}

// The rules the knight's jobs rest on: the terrain spawn list, the score rules, DamagePlayer's guards and
// the spawns each objective asks of the generator.
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
	static RandomPieceInfo Piece(int terrainNum)
	{
		// A cleared piece with only the terrain number set.
		RandomPieceInfo info = new RandomPieceInfo();
		info.ClearInfo();
		info.terrainNum = terrainNum;
		return info;
	}

	[Fact]
	public void Spawn_list_is_first_in_first_out_drops_past_ten_and_wraps_around()
	{
		Scene.Clear();
		RandomTerrainSpawnList list = new RandomTerrainSpawnList();
		list.StartList();
		Assert.False(list.IsPieceAvailable());
		// The list holds ten: the eleventh add is refused, logging one error, and the length stays
		// 10.
		for (int i = 0; i < 11; i++) list.Add(Piece(i));
		Assert.Equal(10, list.GetLength());
		Assert.Single(Debug.errors);
		// Pops come out in add order. Four freed slots take four new pieces, so the next ten pops
		// are 4 to 13, and an empty list pops an INVALID piece.
		Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 4).Select(i => list.Pop().terrainNum));
		for (int i = 10; i < 14; i++) list.Add(Piece(i));
		Assert.Equal(Enumerable.Range(4, 10), Enumerable.Range(0, 10).Select(i => list.Pop().terrainNum));
		Assert.False(list.IsPieceAvailable());
		Assert.Equal((int)TERRAIN_IDS.INVALID, list.Pop().terrainNum);
	}

	[Fact]
	public void Touches_cap_at_50_the_objective_takes_its_points_and_a_boost_doubles_the_combo_up_to_50()
	{
		Play.Knight(LEVELS.TUTORIAL, objectiveEnum.CHESTS);
		Play.Run();
		PlayerScript_LC player = Play.Player;
		// 60 touches are capped at 50, so 50 × 25 for chests plus 50 × 15 for chickens gives 2000.
		// Only the chests' 1250 counts as bonus under this objective.
		player.AddChestPoints(60, Vector3.zero, false);
		player.AddChickenPoints(60, Vector3.zero, false);
		Assert.Equal(1250 + 750, player.GetScore());
		Assert.Equal(1250, player.GetBonusScore());
		// Five meat caps stored boost power at 3.
		player.OnPickupEvent_Meat(5);
		Assert.Equal(3, player.GetNumBoostPower());
		Play.RunTo(15.5f);
		// While boosted, 30 smashes reach a combo of 50, not 30, and the combo clears within 5.1
		// s.
		for (int i = 0; i < 30; i++) player.AddSmashPoints(10, Vector3.zero);
		Assert.Equal(50, player.GetNumSmashCombos());
		Play.Seconds(5.1f);
		Assert.Equal(0, player.GetNumSmashCombos());
	}

	[Fact]
	public void Endless_objectives_stop_their_kinds_of_points()
	{
		Play.Knight();
		Play.Run();
		Play.Seconds(1);
		PlayerScript_LC player = Play.Player;
		// For each objective number: ambient points only under 1 and 8, smash points except under
		// 7 and 8, distance points only under 1.
		foreach (int type in new[] { 1, 5, 7, 8, 9 })
		{
			Play.Hud.currentObjective = type;
			int score = player.GetScore();
			player.AmbientPickupEvent(100, Vector3.zero, false);
			bool ambient = player.GetScore() > score;
			score = player.GetScore();
			player.AddSmashPoints(1000, Vector3.zero);
			bool smash = player.GetScore() > score;
			score = player.GetScore();
			Play.Seconds(0.5f);
			bool distance = player.GetScore() > score;
			Assert.Equal(type == 1 || type == 8, ambient);
			Assert.Equal(type != 7 && type != 8, smash);
			Assert.Equal(type == 1, distance);
		}
	}

	[Fact]
	public void Damage_is_kept_off_by_zero_a_recent_hit_and_a_guard_but_over_9_gets_through()
	{
		Play.Knight();
		Play.Run();
		Play.Seconds(0.5f);
		PlayerScript_LC player = Play.Player;
		// Zero damage does nothing, and a second hit right after the first is ignored, so health
		// is 2. After 0.6 s an attack guards against 1 damage, but 10 kills.
		player.DamagePlayer(0, 0);
		player.DamagePlayer(1, 0);
		player.DamagePlayer(1, 0);
		Assert.Equal(2, player.GetHealth());
		Play.Seconds(0.6f);
		Play.Press("LeftArrow");
		player.DamagePlayer(1, 0);
		Assert.Equal(2, player.GetHealth());
		player.DamagePlayer(10, 0);
		Assert.True(player.isDead);
	}

	[Fact]
	public void Each_objective_asks_the_generator_for_its_chests_and_chickens()
	{
		// Each row is the objective number, then the chests and the chickens it asks for.
		foreach (int[] c in new[] { new[] { 3, 3, 0 }, new[] { 2, 0, 3 }, new[] { 4, 0, 0 }, new[] { 1, 2, 2 } })
		{
			Play.Knight(LEVELS.TUTORIAL, (objectiveEnum)c[0]);
			Play.Run();
			Assert.Equal(c[1], Play.Get<ObjectsController_LC>("ObjectsController").GetNumChests());
			Assert.Equal(c[2], Play.Get<ObjectsController_LC>("ObjectsController").GetNumRollers());
		}
	}
}

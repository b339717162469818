// iTween's sample scripts (samples), through the example's scene.
using UnityEngine;
using Xunit;

public class SamplesTests
{
	[Fact]
	public void Job25_the_cubes_move_and_turn_there_and_back_and_the_info_links_to_itween()
	{
		Scenes.Samples();
		Transform move = GameObject.Find("moveCube").transform, turn = GameObject.Find("rotateCube").transform;
		// The move cube is at x 0 at 1.15 s, -2 at 2.15 s and 0 again at 3.15 s. The rotate cube
		// nears 90 degrees at 1.45 s and is back between 1 and 45 by 2.15 s.
		Scene.RunSeconds(1.15f);
		Assert.Equal(0, move.position.x, 1);
		Scene.RunSeconds(0.3f);
		Assert.InRange(turn.eulerAngles.x, 85, 90.1f);
		Scene.RunSeconds(0.7f);
		Assert.Equal(-2, move.position.x, 1);
		Assert.InRange(turn.eulerAngles.x, 1, 45);
		Scene.RunSeconds(1);
		Assert.Equal(0, move.position.x, 1);
		Assert.True(Play.Shows("iTween can spin"));
		// Clicking the link button opens the address it shows.
		Play.Click("http://itween.pixelplacement.com");
		Assert.Equal("http://itween.pixelplacement.com", Application.openedURL);
		Assert.Empty(Debug.errors);
	}
}

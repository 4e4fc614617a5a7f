using UnityEngine;
using Xunit;

public class SnakeRoundTests
{
	[Fact]
	public void Job01_StartGameSpawnsThePlayerAndTheBots()
	{
		GameManager gm = Play.Launch();
		XpManager.instance.AddKill();
		PlayerControl player = Play.StartRound();

		Assert.Equal(GameState.InGame, gm.gameState);
		Assert.Equal(0, XpManager.instance.KillCount);
		Assert.Equal(GameManager.enemyCount + 1, gm.allPlayers.Count);
		Assert.Equal("永不言败", player.name);
		Assert.Same(SkinManager.instance.selectedSkin, player.skin);
		Assert.Equal(1 + gm.startLength / 10, player.bodyParts.Count);
		foreach (Player bot in gm.allPlayers.GetRange(1, GameManager.enemyCount))
		{
			Assert.False(bot.IsPlayer());
			Assert.NotNull(bot.name);
			Assert.InRange(bot.length, gm.startLength, gm.startLength * 2);
			Assert.True(bot.bodyParts[1].Transform.gameObject.activeSelf);
		}

		// The double-mass video ends on the next frame and starts the round again, twice as long.
		GameObject.Find("adController").GetComponent<adController>().ShowIncentivizedAdForDoubleMass();
		FrameLoop.Step();
		PlayerControl doubled = (PlayerControl)gm.allPlayers[0];
		Assert.Equal(gm.startLength * 2, doubled.length);
		Assert.Equal(1 + gm.startLength * 2 / 10, doubled.bodyParts.Count);
	}
}

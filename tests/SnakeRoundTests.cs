/*
 * Drives whole snake rounds through the static Play and FrameLoop helpers. Play.Launch builds the
 * game and returns its GameManager, Play.StartRound spawns a round and returns the controlled
 * snake, and FrameLoop advances frames or seconds so timers and once-a-second updates fire. The
 * round tests share singletons such as XpManager.instance, poolManager.instance and
 * CollisionSystem.instance, so they call Launch before reading them. Many fixed expectations
 * assume startLength is 50, which gives 1 + 50/10 = 6 parts. The path test builds a PathInsatia
 * directly, with no running game.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SnakeRoundTests
{
	[Fact]
	public void StartGameSpawnsThePlayerAndTheBots()
	{
		GameManager gm = Play.Launch();
		// The kill is added before StartRound, so the zero count asserted below shows that
		// starting a round resets KillCount.
		XpManager.instance.AddKill();
		PlayerControl player = Play.StartRound();

		Assert.Equal(GameState.InGame, gm.gameState);
		Assert.Equal(0, XpManager.instance.KillCount);
		// allPlayers holds the controlled snake at index 0 followed by enemyCount bots, which is
		// why the loop takes GetRange(1, enemyCount).
		Assert.Equal(GameManager.enemyCount + 1, gm.allPlayers.Count);
		Assert.Equal("永不言败", player.name);
		Assert.Same(SkinManager.instance.selectedSkin, player.skin);
		Assert.Equal(1 + gm.startLength / 10, player.bodyParts.Count);
		foreach (Player bot in gm.allPlayers.GetRange(1, GameManager.enemyCount))
		{
			Assert.False(bot.IsPlayer());
			Assert.NotNull(bot.name);
			Assert.InRange(bot.length, gm.startLength, gm.startLength * 2);
			// Index 1 is the first part after the head, so an active object there shows the bot's
			// body was taken from the pool.
			Assert.True(bot.bodyParts[1].Transform.gameObject.activeSelf);
		}

		// The double-mass video ends on the next frame and starts the round again, twice as long.
		GameObject.Find("adController").GetComponent<adController>().ShowIncentivizedAdForDoubleMass();
		FrameLoop.Step();
		PlayerControl doubled = (PlayerControl)gm.allPlayers[0];
		Assert.Equal(gm.startLength * 2, doubled.length);
		Assert.Equal(1 + gm.startLength * 2 / 10, doubled.bodyParts.Count);
		// The first round's snakes are gone: only the new round's parts are out of the pool.
		int inUse = gm.allPlayers.Sum(snake => snake.bodyParts.Count - 1);
		Assert.Equal(inUse, poolManager.instance.bodyParts.Count(part => part.activeSelf));
		// Unity's overloaded == reports a destroyed object as null, so the first round's head was
		// destroyed rather than deactivated.
		Assert.True(player.head.Transform.gameObject == null);
	}

	[Fact]
	public void DragSteersTheHeadAndTheBodyFollowsTheTrail()
	{
		Play.Launch();
		PlayerControl player = Play.StartRound();
		// The sign sends the head toward x = 50 so it has room to travel for 120 frames.
		float side = player.head.Position.x < 50 ? 1 : -1;
		Play.Drag(side * 100, 0);
		// A 100-unit drag is expected to give a unit joystick direction, so the drag offset is
		// normalized.
		Assert.Equal(new Vector2(side, 0), MoveJoystick.direction);
		float startX = player.head.Position.x;
		FrameLoop.Run(120);
		Assert.True((player.head.Position.x - startX) * side > 5);
		for (int i = 1; i < player.bodyParts.Count; i++)
		{
			// Each part should trail the one before it along the travel direction, with spacing
			// kept near 0.5.
			Assert.True((player.bodyParts[i - 1].Position.x - player.bodyParts[i].Position.x) * side > 0);
			Assert.InRange((player.bodyParts[i - 1].Position - player.bodyParts[i].Position).magnitude, 0.4f, 0.6f);
		}

		Play.Drag(100, 0);
		FrameLoop.RunSeconds(20);
		Vector3 head = player.head.Position;
		Vector3 tail = player.bodyParts[player.bodyParts.Count - 1].Position;
		// After twenty seconds of dragging right the head is expected to stop at exactly x = 100.
		Assert.Equal(100f, head.x);
		int points = 0;
		// Walks the linked path from its head; the path may keep at most one point per part plus
		// one, and at least two.
		for (Point p = player.currentPath.head; p != null; p = p.nextPoint)
			points++;
		Assert.InRange(points, 2, player.bodyParts.Count + 1);
		// Cell keys are floored coordinates; the head's cell must carry playerID 1, while the
		// tail's cell must have no entry.
		Assert.Equal(1, CollisionSystem.instance.cells[new Vector2(100, Mathf.Floor(head.y))].playerID);
		Assert.False(CollisionSystem.instance.cells.ContainsKey(new Vector2(Mathf.Floor(tail.x), Mathf.Floor(tail.y))));
	}

	[Fact]
	public void EarnAddsLengthPartSizeScoreAndZoom()
	{
		GameManager gm = Play.Launch();
		PlayerControl player = Play.StartRound();
		// A second of movement toward (50, 50) unfolds the body so part spacing can be checked
		// after growing.
		Play.Drag(50 - player.head.Position.x, 50 - player.head.Position.y);
		FrameLoop.RunSeconds(1);
		player.Earn(20);
		FrameLoop.Run(10);

		// 50 + 20 gives a length of 70, yet the part count goes only from 6 to 7, not to 1 +
		// 70/10.
		Assert.Equal(70f, player.length);
		Assert.Equal(7, player.bodyParts.Count);
		Assert.InRange((player.bodyParts[5].Position - player.bodyParts[6].Position).magnitude, 0.4f, 0.6f);
		// With length 70, bodySize should be 1 + 70/800 = 1.0875 and the camera size 9 + 70/400 =
		// 9.175.
		Assert.Equal(1 + 70f / 800, player.bodySize);
		Assert.Equal("70", gm.guiManager.scoreInGameTxt.text);
		Assert.Equal("70", gm.guiManager.maxScoreInGameTxt.text);
		Assert.Equal(9 + 70f / 400, gm.cam.orthographicSize, 4);
		// Loose(5) keeps five parts and drops the score to 40, while the max score text keeps the
		// peak of 70.
		player.Loose(5);
		Assert.Equal("40", gm.guiManager.scoreInGameTxt.text);
		Assert.Equal("70", gm.guiManager.maxScoreInGameTxt.text);
	}

	[Fact]
	public void LooseCutsTheBodyAndQKillsThePlayer()
	{
		GameManager gm = Play.Launch();
		PlayerControl player = Play.StartRound();
		// Loose(n) keeps the first n parts, so index 4 is the first part removed and its object
		// must end up inactive.
		GameObject cut = player.bodyParts[4].Transform.gameObject;
		player.Loose(4);

		Assert.False(player.isDead);
		Assert.Equal(4, player.bodyParts.Count);
		Assert.Equal(30f, player.length);
		Assert.Equal("30", gm.guiManager.scoreInGameTxt.text);
		Assert.False(cut.activeSelf);
		// Q ends the player's life directly: bodyParts empties and the game moves to GameOver.
		Play.Tap(KeyCode.Q);
		Assert.True(player.isDead);
		Assert.Empty(player.bodyParts);
		Assert.Equal(GameState.GameOver, gm.gameState);
	}

	[Fact]
	public void AttackBurstsAndPaysTheLastPart()
	{
		Play.Launch();
		PlayerControl player = Play.StartRound();
		// H starts an attack that costs the last part and 10 length (6 to 5 parts, 50 to 40).
		// speedScale begins between 30 and 35, falls below 12 within 25 frames and is back at 1
		// once the attack ends by frame 45.
		Play.Tap(KeyCode.H);

		Assert.True(player.isOnAttack);
		Assert.InRange(player.speedScale, 30f, 35f);
		Assert.Equal(5, player.bodyParts.Count);
		Assert.Equal(40f, player.length);
		FrameLoop.Run(25);
		Assert.True(player.isOnAttack);
		Assert.True(player.speedScale < 12);
		Assert.True(player.boynuz1Anim.isPlaying && player.boynuz2Anim.isPlaying);
		FrameLoop.Run(20);
		Assert.False(player.isOnAttack);
		Assert.Equal(1f, player.speedScale);
	}

	[Fact]
	public void BoostersRunOnTimersWithHudAndGhostLook()
	{
		GameManager gm = Play.Launch();
		PlayerControl player = Play.StartRound();
		Player bot = gm.allPlayers[1];
		// A bot's ghost booster lasts 15 seconds and logs nothing, while each player booster logs
		// an analytics line and ghost fades parts to alpha 0.35.
		bot.UseGhostBooster();
		Assert.Equal(15f, bot.timeForGhostBooster);
		Assert.False(Play.Logged("GhostBoosterUse"));
		player.UseDoubleGrowBooster();
		player.UseGhostBooster();
		Assert.True(Play.Logged("lordetec--Analytics--GrowBoosterUse:1"));
		Assert.True(Play.Logged("lordetec--Analytics--GhostBoosterUse:1"));
		Assert.All(player.bodyParts, part => Assert.Equal(0.35f, part.Sprite.color.a));

		FrameLoop.RunSeconds(15);
		// Half fill after 15 seconds means each player booster runs for 30 seconds, so another
		// 15.1 seconds ends both.
		Assert.Equal(0.5f, gm.guiManager.growBoosterTimeImage.fillAmount, 2);
		Assert.Equal(0.5f, gm.guiManager.ghostBoosterTimeImage.fillAmount, 2);
		FrameLoop.RunSeconds(15.1f);
		Assert.False(player.isUsingGhostBooster || player.isUsingDoubleGrowBooster);
		Assert.Equal(0f, gm.guiManager.growBoosterTimeImage.fillAmount);
		Assert.Equal(0f, gm.guiManager.ghostBoosterTimeImage.fillAmount);
		Assert.All(player.bodyParts, part => Assert.Equal(1f, part.Sprite.color.a));
		Assert.False(bot.isUsingGhostBooster);
		Assert.All(bot.bodyParts, part => Assert.Equal(1f, part.Sprite.color.a));
	}

	[Fact]
	public void LeaderboardShowsTheTopFiveOnceASecond()
	{
		GameManager gm = Play.Launch();
		PlayerControl player = Play.StartRound();
		LeaderboardManager board = gm.leaderboardManager;
		player.Earn(1000);
		// The board refreshes once a second, so 1.1 seconds guarantees a refresh. The player's
		// line is wrapped in a color tag, and each bot line ends with a space and its score.
		FrameLoop.RunSeconds(1.1f);

		string[] lines = board.leaderList.text.Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(5, lines.Length);
		Assert.Equal("<color=#DE4D4EFF>" + player.name + "</color>", lines[0]);
		Assert.Equal(gm.allPlayers.Skip(1).Select(bot => bot.score).OrderByDescending(score => score).Take(4).Select(score => " " + score),
			lines.Skip(1).Select(line => line.Substring(line.LastIndexOf(' '))));
		Assert.Equal(1, board.playerRank);
		gm.allPlayers[1].Earn(2000);
		// One frame after the bot overtakes, the rank is still 1 because the board has not
		// refreshed; it becomes 2 after the next one-second update.
		FrameLoop.Step();
		Assert.Equal(1, board.playerRank);
		FrameLoop.RunSeconds(1);
		Assert.Equal(2, board.playerRank);
	}

	[Fact]
	public void DeathEndsTheRoundAndTheVideoDoublesTheXp()
	{
		GameManager gm = Play.Launch();
		GUIManager gui = gm.guiManager;
		PlayerControl player = Play.StartRound();
		player.Earn(30);
		for (int i = 0; i < 10; i++)
			XpManager.instance.AddEatableMass();
		// The true argument counts this kill as the player's, giving eatenEnemy 1. Best score is
		// 50 + 30 = 80, and 20.5 seconds shows as 20.
		gm.allPlayers[1].Loose(2, true);
		FrameLoop.RunSeconds(20.5f);
		Play.Tap(KeyCode.Q);

		Assert.Equal(GameState.GameOver, gm.gameState);
		Assert.Equal(80, Items.bestScore);
		Assert.True(gui.statisticsPopUp.activeSelf);
		Assert.Equal("10", gui.eatenMass.text);
		Assert.Equal("1", gui.eatenEnemy.text);
		Assert.Equal("20 秒", gui.survivalTime.text);
		Assert.True(gui.doubleXpPopUp.activeSelf);
		// The offered XP of 36 is doubled to 72 once the video finishes on the next frame.
		Assert.Equal("36", gui.doubleXpText.text);

		GameObject.Find("adController").GetComponent<adController>().ShowIncentivizedAdForDoubleXP();
		FrameLoop.Step();
		Assert.False(gui.doubleXpPopUp.activeSelf);
		Assert.Equal(72, Items.currentInterXp);
		Assert.True(gui.earnedXpPopUp.activeSelf);
		Assert.Equal("+72", gui.earnedXpText.text);
	}

	[Fact]
	public void PathDropsClosePointsAndReusesTheCutOnes()
	{
		// Adding 0, 0.5, 1, 2, 3 keeps 3, 2, 1 and 0: the 0.5 point lies too close to 0 and is
		// dropped.
		PathInsatia path = new PathInsatia();
		foreach (float x in new float[] { 0, 0.5f, 1, 2, 3 })
			path.addPointToHead(new Vector3(x, 0, 0));
		Point middle = path.head.nextPoint;
		Point cut1 = middle.nextPoint;
		Point cut0 = cut1.nextPoint;

		Assert.Equal(new Vector3(2, 0, 0), middle.position);
		Assert.Equal(new Vector3(0, 0, 0), cut0.position);
		Assert.Null(cut0.nextPoint);
		// deletePoint cuts the list after middle, and getPathPoint hands out the cut points in
		// order before creating fresh ones.
		path.deletePoint(middle);
		Assert.Null(middle.nextPoint);
		Assert.Same(cut1, path.getPathPoint());
		Assert.Same(cut0, path.getPathPoint());
		Point fresh = path.getPathPoint();
		Assert.NotSame(cut1, fresh);
		Assert.NotSame(cut0, fresh);
	}

	[Fact]
	public void EarnScalesByKindAndAddsOnePartPerCall()
	{
		GameManager gm = Play.Launch();
		PlayerControl player = Play.StartRound();
		Player bot = gm.allPlayers[1];
		float botLength = bot.length;

		// The same Earn(10) adds 7 at bodySize 1.3 but only 4 at bodySize 3. A bot gains 15, and
		// 30 with the double-grow booster.
		player.bodySize = 1.3f;
		player.Earn(10);
		Assert.Equal(57f, player.length, 4);
		player.bodySize = 3;
		player.Earn(10);
		Assert.Equal(61f, player.length, 4);
		player.Earn(1000);
		Assert.Equal(8, player.bodyParts.Count);
		bot.Earn(10);
		Assert.Equal(botLength + 15, bot.length);
		bot.UseDoubleGrowBooster();
		bot.Earn(10);
		Assert.Equal(botLength + 45, bot.length);
	}

	[Fact]
	public void LooseKillsBelowPartFourAndCountsOnlyMyKills()
	{
		GameManager gm = Play.Launch();
		Play.StartRound();
		Player first = gm.allPlayers[1];
		Player second = gm.allPlayers[2];
		GameObject[] cut = first.bodyParts.Skip(4).Select(part => part.Transform.gameObject).ToArray();

		// Cutting to four parts keeps the snake alive and pools the cut parts; cutting below four
		// kills it. Only a kill with the true argument counts toward KillCount.
		first.Loose(4);
		Assert.False(first.isDead);
		Assert.Equal(4, first.bodyParts.Count);
		Assert.All(cut, part => Assert.False(part.activeSelf));
		Assert.Contains(poolManager.instance.SpawnBodyPart(Vector3.zero), cut);
		first.Loose(3);
		Assert.True(first.isDead);
		Assert.Empty(first.bodyParts);
		Assert.Equal(0, XpManager.instance.KillCount);
		float length = second.length;
		// Asking to keep as many parts as the snake has changes nothing.
		second.Loose(second.bodyParts.Count);
		Assert.Equal(length, second.length);
		second.Loose(3, true);
		Assert.True(second.isDead);
		Assert.Equal(1, XpManager.instance.KillCount);
	}

	[Fact]
	public void AttackNeedsMoreThanFourPartsAndNoRunningAttack()
	{
		Play.Launch();
		PlayerControl player = Play.StartRound();
		// A second call during a running attack must not cost another part, and with only four
		// parts no attack starts.
		player.StartFireJoystick();
		player.StartFireJoystick();
		Assert.Equal(5, player.bodyParts.Count);
		FrameLoop.Run(60);
		Assert.False(player.isOnAttack);
		player.Loose(4);
		player.StartFireJoystick();
		Assert.False(player.isOnAttack);
		Assert.Equal(4, player.bodyParts.Count);
		Assert.Equal(1f, player.speedScale);
	}

	[Fact]
	public void XpLevelsOverSeveralLimitsAndGivesTheVeteranSkinAtFive()
	{
		GameManager gm = Play.Launch();
		GUIManager gui = gm.guiManager;
		// 120 XP gives level 1 with 20 left over. 950 crosses several limits in one call, reaching
		// level 5 with 70 left over, which unlocks and selects the first veteran skin.
		XpManager.instance.earnedXP = 120;
		XpManager.instance.CalculateXPlevel(false);

		Assert.True(Play.Logged("Android: org.roid.sharp.ILBridge.mediaLoadInter()"));
		Assert.Equal(1, Items.currentXpLevel);
		Assert.Equal(20, Items.currentInterXp);
		Assert.True(gui.xpLevelReachedPopUp.activeSelf);
		Assert.False(gui.newSkinUnlocked.activeSelf);
		Assert.Same(SkinManager.instance.defaultSkin, SkinManager.instance.selectedSkin);
		XpManager.instance.earnedXP = 950;
		XpManager.instance.CalculateXPlevel(false);
		Assert.Equal(5, Items.currentXpLevel);
		Assert.Equal(70, Items.currentInterXp);
		Assert.Equal("5", gui.xpLevelReachedText.text);
		Assert.True(gui.newSkinUnlocked.activeSelf);
		Assert.Equal("_0_1_", Items.unlockedExperienceSkins);
		Assert.Same(SkinManager.instance.skinsVeteran[0], SkinManager.instance.selectedSkin);
	}

	[Fact]
	public void LeaderboardRanksThePlayerOutsideTheTopFive()
	{
		GameManager gm = Play.Launch();
		PlayerControl player = Play.StartRound();
		player.Earn(1000);
		FrameLoop.RunSeconds(1.1f);
		// Loose(4) drops the player to length 30, last of all enemyCount + 1 snakes, so its name
		// leaves the top-five text.
		player.Loose(4);
		FrameLoop.RunSeconds(1);

		Assert.Equal(GameManager.enemyCount + 1, gm.leaderboardManager.playerRank);
		Assert.DoesNotContain(player.name, gm.leaderboardManager.leaderList.text);
	}
}

/*
 * Plays one round as a player would and prints what the game shows after each step. SceneOne's
 * builder is registered and scene 1 is loaded and given a second of frames. The game is then
 * started through GameManager.instance, the joystick is pressed and dragged, and keys H and Q are
 * tapped, with frames run in between. Each Report line reads fields of the player, the GUIManager
 * and Items at that moment.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part for one round: loads scene 1, runs its frames, and gives the input that a
/// player would (the start button, a joystick drag, keys H and Q).
/// </summary>
public static class Program
{
	public static void Main()
	{
		// Register hands SceneOne.Build to FrameLoop under buildIndex, the index that LoadScene
		// asks for on the next line.
		SceneOne.Register();
		SceneManager.LoadScene(SceneOne.buildIndex);
		FrameLoop.RunSeconds(1f);

		GameManager gm = GameManager.instance;
		gm.StartGame();
		PlayerControl player = (PlayerControl)gm.allPlayers[0];
		Report("start", "length " + player.length + ", parts " + player.bodyParts.Count + ", head " + player.head.Position);

		MoveJoystick joystick = GameObject.Find("MoveJoystick").GetComponent<MoveJoystick>();
		Vector2 centre = joystick.buttonBack.position;
		// The drag ends at offset (60, 45), 75 pixels from the back's centre, which is inside the
		// movementRange of 100 that SceneOne sets.
		joystick.OnPointerDown(new PointerEventData { position = centre + new Vector2(40, 0) });
		joystick.OnDrag(new PointerEventData { position = centre + new Vector2(60, 45) });
		FrameLoop.RunSeconds(3f);
		Report("after the drag", "direction " + MoveJoystick.direction + ", head " + player.head.Position + ", score " + player.score);
		Report("leaderboard", "rank " + gm.leaderboardManager.playerRank + "\n" + gm.leaderboardManager.leaderList.text.TrimEnd());

		Tap(KeyCode.H);
		Report("attack (H)", "speed " + player.speedScale + ", parts " + player.bodyParts.Count + ", length " + player.length);
		FrameLoop.RunSeconds(2f);
		Report("after the attack", "speed " + player.speedScale + ", head " + player.head.Position);

		Tap(KeyCode.Q);
		GUIManager gui = gm.guiManager;
		Report("round over (Q)", "state " + gm.gameState + ", dead " + player.isDead + ", best score " + Items.bestScore);
		Report("statistics", "mass " + gui.eatenMass.text + ", kills " + gui.eatenEnemy.text + ", survived " + gui.survivalTime.text);
		Report("double XP popup", (gui.doubleXpPopUp.activeSelf ? "shown" : "hidden") + ", XP " + gui.doubleXpText.text);
	}

	static void Tap(KeyCode key)
	{
		// Each key state lasts one Step, so the key is seen held for one frame and released in the
		// next.
		FrameLoop.PressKey(key);
		FrameLoop.Step();
		FrameLoop.ReleaseKey(key);
		FrameLoop.Step();
	}

	static void Report(string what, string text)
	{
		System.Console.WriteLine(">> " + what + ": " + text);
	}
}

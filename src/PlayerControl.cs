/*
 * Drives the human-controlled instance: MyUpdate runs the shared timers, reads MoveJoystick,
 * blends the heading, lays out the chain, advances the head, pushes its position onto the path and
 * turns ForwardAngle toward the stick. Keys H and Q trigger an attack and a fatal Loose(0), and
 * movement stops once isDead is set.
 */
using UnityEngine ;
using UnityEngine.UI ;

public class PlayerControl  : Player{
	/// <summary>
	/// Maximum turn of ForwardAngle in degrees per second.
	/// </summary>
	private float TurnRate = 750 ;
	private Vector3 inputVectorForMove;

	public PlayerControl()
	{
		playerID = 1 ;
	}

	public override bool IsPlayer() {
		return true;
	}

	/// <summary>
	/// Parameterless overload that resets score, maxScore and bodySize and refreshes the UI; the
	/// spawning MyStart(Vector3,int) is separate.
	/// </summary>
	public override void MyStart()
	{
		isDead = false;
		score = 0;
		maxScore = 0 ;
		bodySize = 1;
		GameManager.instance.guiManager.scoreInGameTxt.text = score.ToString ();
		GameManager.instance.guiManager.maxScoreInGameTxt.text = maxScore.ToString ();
	}

	public override void MyUpdate()
	{
		CommonUpdate ();
		inputVectorForMove = MoveJoystick.direction;

		if (Input.GetKeyDown (KeyCode.H)) {
			StartFireJoystick ();
		}

		if (Input.GetKeyDown (KeyCode.Q)) {
			Loose (0);
		}

		if (isDead) {
			return ;
		}

		setPlayerDirection (inputVectorForMove) ;

		// Adds the target scaled by 10 * deltaTime and renormalizes; at 60 fps each frame weighs
		// the target about 0.17, so turns are gradual.
		_direction = (_direction+ (tempDirection * Time.deltaTime * 10)).normalized;
		RepositionBodyParts ();

		// Moves 0.01 * bodySize * speedScale per frame after the chain is laid out: 0.01 normally,
		// 0.35 at dash start. It is then clamped to a 0..100 square.
		head.Position = bodyParts [0].Position + _direction * (bodySize) * 0.01f * speedScale;
		head.Position = new Vector3 (Mathf.Clamp (head.Position.x, 0, 100), Mathf.Clamp (head.Position.y, 0, 100), 0);

		previousPosition = bodyParts[0].Position;
		// The new head point is consumed by RepositionBodyParts on the next frame.
		currentPath.addPointToHead(head.Position) ;

		// Tiny inputs keep the previous target; subtracting 90 makes input along +y read as 0
		// degrees.
		if (inputVectorForMove.sqrMagnitude > 0.001f) {
			TargetForward = Mathf.Atan2(inputVectorForMove.normalized.y, inputVectorForMove.normalized.x) * Mathf.Rad2Deg - 90;
		}

		if (ForwardAngle != mod(TargetForward, 360) )
		{
			//			Figure out which way we should spin
			float diff = Mathf.DeltaAngle(ForwardAngle, TargetForward);

			// Turns the short way, capped by TurnRate: about 12 degrees per frame at 60 fps; the
			// result is wrapped to [0, 360).
			float rotAmount = Mathf.Min(Mathf.Abs(diff), TurnRate * Time.deltaTime) * Mathf.Sign(diff);
			//			Add to our rotation
			ForwardAngle += rotAmount;
			ForwardAngle = mod (ForwardAngle , 360f) ;
		}

	}
}

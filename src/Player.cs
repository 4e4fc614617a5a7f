/*
 * Models one creature as a head plus a chain of pooled body parts that trail along a linked list
 * of Points in currentPath. MyStart(Vector3,int) must run first: it picks a skin, spawns the
 * starting parts and seeds the path. After that a subclass moves the head each frame and calls
 * RepositionBodyParts, which walks the path from getHead and lays each part a scale-based gap
 * behind the one before it. Earn grows length and adds one part per ten units, while Loose cuts
 * the chain at an eaten index and can mark the creature dead. CommonUpdate counts down the attack
 * dash and the two booster timers, and IsPlayer switches UI, camera and balancing between the
 * human and AI instances.
 */
using UnityEngine ;
using UnityEngine.UI ;
using System.Collections.Generic ;
using System.Linq ;

public class Player {
	/// <summary>
	/// Set by Loose when the cut index is below 4; PlayerControl stops moving once it is true.
	/// </summary>
	public bool isDead;

	public Transform headTransform; 
	public Vector2 Position;
	public float ForwardAngle;
	public float TargetForward;

	public Vector2 MoveVector;
	/// <summary>
	/// Multiplier on the head step in PlayerControl: 35 during an attack, shrunk 5% per frame by
	/// CommonUpdate, back to 1 in EndFireJoystick.
	/// </summary>
	public float speedScale = 1f;

	public string name;
	public SpriteRenderer sprite;
	public int score;
	public int maxScore;
	public Text nameTxt;
	public EnemyAIState aistate;

	/// <summary>
	/// Must be assigned before MyStart, which adds it as bodyParts[0].
	/// </summary>
	public BodyPart head;

	/// <summary>
	/// Index 0 is the head and the last element is the tail; partIndex matches the list index when
	/// MyStart builds the chain.
	/// </summary>
	public List<GameObj> bodyParts;
	/// <summary>
	/// The property getter returns _direction while its setter writes only tempDirection;
	/// PlayerControl blends the second into the first each frame.
	/// </summary>
	public Vector3 _direction = Vector3.right;
	public Vector3 tempDirection = Vector3.right;
	public PathInsatia currentPath;
	/// <summary>
	/// Kept at 1 + length/800, so length 400 gives 1.5; drives part scale, camera size and part
	/// spacing.
	/// </summary>
	public float bodySize = 1;
	/// <summary>
	/// One body part per 10 units of length.
	/// </summary>
	public float length ;
	public Color playerColor;
	public Skin skin;
	public int playerID = 0;
	public Vector3 previousPosition = Vector3.zero ;
	public float attackTime = 0;
	public float attackMaxDurationTime = 1.4f;
	public bool isOnAttack = false;
	public Animation boynuz1Anim ;
	public Animation boynuz2Anim ;

	public bool isUsingGhostBooster = false;
	public bool isUsingDoubleGrowBooster = false;
	public float timeForGhostBooster = 0 ;
	public float timeForDoubleGrowBooster = 0 ;
	/// <summary>
	/// Boosters last 30 s for the human and 15 s for AI players.
	/// </summary>
	private float maxTimeForBoosters = 30;
	public bool isHurt = false;
	/// <summary>
	/// Lets the attack's near-end branch in CommonUpdate fire once per attack.
	/// </summary>
	private bool isNearEndOfAttack = false;

	public Player() {
		currentPath = new PathInsatia ();
		bodyParts = new List<GameObj>() ;
		isDead = false;
	}

	/// <summary>
	/// Reads return the smoothed heading, writes only set the normalized target.
	/// </summary>
	public Vector3 direction
	{
		get { return _direction;  }
		set { tempDirection = value.normalized; }
	}

	/// <summary>
	/// First path Point, where RepositionBodyParts starts its walk.
	/// </summary>
	public virtual Point getHead()
	{
		return currentPath.head;
	}

	public void MyStart(Vector3 startPosition,int startLength = 0) {
		// The unit-circle sample may be shorter than 1; it is not normalized here.
		tempDirection = _direction = Random.insideUnitCircle ; 

		playerColor = new Color (Random.value , Random.value ,Random.value );

		if (IsPlayer ()) {
			skin = SkinManager.instance.selectedSkin;
		} else {
			skin = SkinManager.instance.GetRandomSkin ();
		}
			
		head.Position = startPosition;
		head.Sprite.sprite = skin.Kafa ;

		// Expects the head to have at least two children, each carrying an Animation and a
		// SpriteRenderer.
		boynuz1Anim = head.Transform.GetChild (0).GetComponent<Animation>() ;
		boynuz2Anim = head.Transform.GetChild (1).GetComponent<Animation>() ;

		boynuz1Anim.GetComponent<SpriteRenderer> ().sprite = skin.Boynuz;
		boynuz2Anim.GetComponent<SpriteRenderer> ().sprite = skin.Boynuz;
		head.partIndex = 0 ;

		bodyParts.Add(head);
			
		length = startLength;

		// Ten parts by default; otherwise integer division, so startLength 250 gives 25 parts and
		// startLength 5 gives none.
		int numBodyParts = 10;
		if (length > 0)
		{
			numBodyParts = (int)length / 10;
		}

		// The human's score is reset separately by PlayerControl.MyStart.
		if (!IsPlayer ()) {
			score = (int)length;
		}

		for(int i=0; i<numBodyParts; i++)
		{
			GameObj bodyPart = new BodyPart ();
			// All parts start stacked on startPosition, with one path point added per part;
			// RepositionBodyParts spreads them out later.
			GameObject obj = poolManager.instance.SpawnBodyPart (startPosition) ;

			bodyPart.Sprite = obj.GetComponent<SpriteRenderer> ();
			bodyPart.Transform = obj.transform;
			bodyPart.Position = obj.transform.position;

			if (i == numBodyParts - 1)
				bodyPart.Sprite.sprite = skin.Kuyruk;
			else
				bodyPart.Sprite.sprite = skin.Govde ;

			bodyPart.partIndex = i + 1 ;
			bodyParts.Add(bodyPart);
			currentPath.addPointToHead(obj.transform.position);
		}
		// Sorting must see the full list, and resizing divides by its count.
		ReSortSpriteLayerOrder();
		ReSizeBodyParts();

	}

	/// <summary>
	/// Spawned far off the play area; RepositionBodyParts pulls it into line on the next pass
	/// because it walks every part in the list.
	/// </summary>
	public void addBodyPart()
	{
		GameObject obj = poolManager.instance.SpawnBodyPart (new Vector3 (-500 , -500 , 0f)) ;

		GameObj bodyPart = new BodyPart ();
		bodyPart.Sprite = obj.GetComponent<SpriteRenderer> ();
		bodyPart.Transform = obj.transform;
		bodyPart.Position = obj.transform.position ;

		// With more than five parts the new last part gets skin.Kuyruk, and the old last part is
		// set back to skin.Govde further down.
		if (bodyParts.Count <= 5)
			bodyPart.Sprite.sprite = skin.Govde ;
		else
			bodyPart.Sprite.sprite = skin.Kuyruk ;
		
		bodyPart.Sprite.color = new Color(1 , 1 , 1 , !isUsingGhostBooster ? 1 : 0.35f) ;

		if (bodyParts.Count > 0)
		{
			// One below the current last part, so each later part draws beneath the one before it.
			bodyPart.Sprite.sortingOrder = bodyParts[bodyParts.Count-1].Sprite.sortingOrder - 1;
		}

		bodyParts.Add(bodyPart) ;

		if (bodyParts.Count > 2) {
			bodyParts [bodyParts.Count - 2].Sprite.sprite = skin.Govde ;
		}
	}

	/// <summary>
	/// The list shifts down after RemoveAt, so callers that clear a range keep the index fixed; the
	/// part is handed to CollisionSystem instead of being destroyed here.
	/// </summary>
	public void removeBodyPart(int index){
		GameObj go_ = bodyParts[index];
		bodyParts.RemoveAt (index) ;
		go_.isLive = false;
		CollisionSystem.instance.AddDeadBody (go_) ;
	}

	/// <summary>
	/// AI gains 1.5x; the human gets 2 - bodySize clamped to 0.4..1, then both double under the
	/// grow booster. Human at bodySize 1.3 earning 10 with the booster: 0.7 * 10 * 2 = 14.
	/// </summary>
	public void Earn(float value)
	{
		if (!IsPlayer ()) {
			value = 0.75f * 2 * value;
		} else {
			float scale = (2 - bodySize);
			scale = Mathf.Clamp (scale, 0.4f, 1f);
			value = scale * value;
		}

		if (isUsingDoubleGrowBooster) {
			value = value * 2;
		}

		length += value;

		// Adds at most one part per call, and bodySize only updates when it does; length 125 with
		// 12 parts adds a 13th.
		if (length / 10f > bodyParts.Count)
		{
			bodySize = 1 + length/800;
			addBodyPart();
			ReSizeBodyParts();
		}

		score = (int)length;
		if (IsPlayer ()) {
			GameManager.instance.guiManager.scoreInGameTxt.text = score.ToString ();

			if (score > maxScore) {
				maxScore = score ;
				GameManager.instance.guiManager.maxScoreInGameTxt.text = maxScore.ToString();
			}
		}
	}

	/// <summary>
	/// An index past the end is ignored. Length becomes ten units per part before the cut, minus
	/// one part: index 7 gives 60, bodySize 1.075; index 0 gives -10, clamped to 0.
	/// </summary>
	public void Loose(int eatenPartIndex,bool isMyPlayer = false)
	{
		if (eatenPartIndex >= bodyParts.Count) {
			return;
		}

		length = (eatenPartIndex-1) * 10;

		if (length < 0)
			length = 0 ;

		bodySize = 1 + length/800;

		int numBodyParts = (int)length / 10;

		// The index stays fixed while removeBodyPart shrinks the list, removing every part from
		// eatenPartIndex on.
		for (int bodyPartIndex = eatenPartIndex; bodyPartIndex < bodyParts.Count;) { 
			removeBodyPart(bodyPartIndex);
		}

		// Cuts below index 4 kill the creature and remove the head too; cuts at 4 or 5 leave the
		// current last sprite unchanged.
		if (eatenPartIndex < 4) {
			isDead = true ;
			if (isMyPlayer) {
				XpManager.instance.AddKill ();
			}
			for (int bodyPartIndex = 0; bodyPartIndex < bodyParts.Count;) { 
				removeBodyPart(bodyPartIndex);
			}
		} else if (eatenPartIndex > 5) {
			bodyParts[bodyParts.Count-1].Sprite.sprite = skin.Kuyruk ;
		}

		ReSizeBodyParts();

		score = (int)length;
		if (IsPlayer ()) {
			GameManager.instance.guiManager.scoreInGameTxt.text = score.ToString ();
		}
	}

	/// <summary>
	/// The base only runs timers; PlayerControl overrides it to also move.
	/// </summary>
	public virtual void MyUpdate()
	{
		CommonUpdate ();
	}

	public void CommonUpdate()
	{
		// From 35, five-percent decay drops speedScale below 12 after 21 frames. Then the
		// animation plays and the remaining time is cut to 0.25 s, unless the timer ran out first.
		if (isOnAttack) {
			speedScale *= 0.95f;
			if ((attackTime -= Time.deltaTime) <= 0) {
				// Both are cleared before EndFireJoystick because it returns early while either is
				// set.
				isOnAttack = false;
				attackTime = 0 ;
				EndFireJoystick ();
			}
			else if (speedScale < 12 && !isNearEndOfAttack) {
				PlayBoynuzAnimation ();
				attackTime = 0.25f;
				isNearEndOfAttack = true;
			}
		}

		if (isUsingDoubleGrowBooster) {
			if ((timeForDoubleGrowBooster -= Time.deltaTime) <= 0) {
				isUsingDoubleGrowBooster = false ;
				if (IsPlayer ()) {
					GameManager.instance.guiManager.growBoosterTimeImage.fillAmount = 0;
				}
			} else {
				if (IsPlayer ()) {
					// Fill shows the fraction left of 30 s, so 15 s remaining gives 0.5.
					GameManager.instance.guiManager.growBoosterTimeImage.fillAmount = timeForDoubleGrowBooster / maxTimeForBoosters;
				}
			}
		}

		if (isUsingGhostBooster) {
			if ((timeForGhostBooster -= Time.deltaTime) <= 0) {
				isUsingGhostBooster = false ;
				// Called after the flag is cleared, so parts return to full alpha.
				GhostTexture ();
				if (IsPlayer ()) {
					GameManager.instance.guiManager.ghostBoosterTimeImage.fillAmount = 0;
				}
			} else {
				if (IsPlayer ()) {
					GameManager.instance.guiManager.ghostBoosterTimeImage.fillAmount = timeForGhostBooster / maxTimeForBoosters;
				}
			}
		}
	}

	/// <summary>
	/// Camera size is 9 + 2 * (bodySize - 1). Part scale tapers linearly from bodySize at the head.
	/// With bodySize 1.5 (limit 0.9) and 11 parts, delta is about 0.055 and the tail is about
	/// 0.955.
	/// </summary>
	public void ReSizeBodyParts () {
		if (IsPlayer ()) {
			GameManager.instance.cam.orthographicSize = (9f +(bodySize-1f) * 2);
		}
		float headScaleLimit = 0.95f;

		if (bodySize < 1.5f) {
			headScaleLimit = 0.95f ;
		} else if (bodySize < 2f) {
			headScaleLimit = 0.90f ;
		} else if (bodySize < 2.5f) {
			headScaleLimit = 0.8f ;
		} else {
			headScaleLimit = 0.6f ;
		}

		float delta = (bodySize - headScaleLimit) / (bodyParts.Count);

		for (int i = 0 ; i < bodyParts.Count; i++) {
			bodyParts [i].Scale = bodySize - i * delta;
		}
	}

	public void GhostTexture()
	{
		for (int i = 0; i < bodyParts.Count; i++)
		{
			bodyParts [i].Sprite.color = new Color (1, 1, 1, !isUsingGhostBooster ? 1 : 0.35f);
		}
	}

	/// <summary>
	/// Head gets the highest order. AI with 11 parts: 15 down to 5; the human: 110 down to 100.
	/// </summary>
	public void ReSortSpriteLayerOrder()
	{
		int id = bodyParts.Count + (!IsPlayer () ? 5 : 100);

		for (int i = 0 ; i < bodyParts.Count; i++)
		{
			id--;
			bodyParts[i].Sprite.sortingOrder = id;
		}
	}

	public void setPlayerDirection(Vector3 dir)
	{
		direction = dir.normalized;
	}

	/// <summary>
	/// Spacing between parts is 0.53 times a part's scale. tempPoint is shared across iterations,
	/// so each part continues along the path from where the previous one stopped. A part jumps onto
	/// each point closer than its remaining gap, then steps the leftover toward the next point.
	/// With gap 0.53 and points 0.2 apart: two jumps leave 0.13, then it moves 0.13 further. If the
	/// path ends, the part sits on the previous part's position.
	/// </summary>
	public void RepositionBodyParts () {
		float sizeLimit = 0.53f ;
		sizeLimit *= bodySize;

		// en bastan headi yer degistiriyoruz ;
		Point tempPoint = getHead();
		Vector3 oldPosition = Vector3.zero ;
		int count = bodyParts.Count;
		bool isDone = false;

		for (int index = 0; index < count ; index++) {
			GameObj currentBodyPart = bodyParts [index];
			bool isOk = false;

			if (index == 0) {
				bodyParts[index].Position = bodyParts[index].Position + (direction * Time.deltaTime * 5) ;

				// eger bir sonraki Positiona cok yaklasmis olursa o positionu atliyosun ;
				if ((head.Position - tempPoint.position).sqrMagnitude < sizeLimit * sizeLimit) {
					if (tempPoint.nextPoint != null) {
						tempPoint = tempPoint.nextPoint;
					}
				}

				// The head is reported to the collision grid with index 0 each pass.
				CollisionSystem.instance.AddBodyPart (playerID, currentBodyPart.Scale, 0 , bodyParts[index].Position);
			}
			else
			{
				float leftSizeLimit = 0.53f * bodyParts[index].Scale;

				// eger arada bir bosluk olursa;
				Vector3 distanceToPoint = tempPoint.position - oldPosition;
				while (distanceToPoint.sqrMagnitude < leftSizeLimit * leftSizeLimit)
				{
					isOk = true;

					leftSizeLimit -= distanceToPoint.magnitude;

					Vector3 tempPosition = bodyParts [index].Position;
					bodyParts [index].Position = tempPoint.position;
					bodyParts [index].SetForwardAngle(tempPosition , tempPoint.position , IsPlayer ());

					if (tempPoint.nextPoint == null)
					{
						isDone = true;
						break;
					}

					tempPoint = tempPoint.nextPoint ;

					distanceToPoint = tempPoint.position - bodyParts[index].Position;
				}

				if (!isDone)
				{
					if (isOk)
					{
						bodyParts [index].Position = bodyParts [index].Position + distanceToPoint.normalized * leftSizeLimit;
					}
					else
					{
						Vector3 tempPos1 = bodyParts [index].Position;
						bodyParts [index].Position = oldPosition + distanceToPoint.normalized * leftSizeLimit;
						bodyParts [index].SetForwardAngle(tempPos1 , oldPosition + distanceToPoint.normalized * leftSizeLimit , IsPlayer ());
					}
				}
				else
				{
					bodyParts [index].Position = oldPosition;
				}
			}

			// After the tail, the point it reached goes to deletePoint, and the tail position is
			// taken out of the collision grid.
			if (index == count-1)
			{
				currentPath.deletePoint(tempPoint) ;
				CollisionSystem.instance.RemoveBodyPart (playerID , bodyParts[index].Position );
			}

			oldPosition = bodyParts[index].Position;
		}
	}

	public virtual bool IsPlayer()
	{
		return false ;
	}

	public virtual void EarnExp(float earnedValue)
	{

	}

	public virtual void MyStart()
	{

	}

	/// <summary>
	/// Floor-based modulo stays in [0, b) for positive b, unlike %: mod(-90, 360) is 270.
	/// </summary>
	protected float mod(float a, float b) {
		return a - b * Mathf.Floor(a / b);
	}

	/// <summary>
	/// Refused during an attack, while the timer runs, or with 4 or fewer parts. The human always
	/// pays the last part; AI pays with a 20% chance. With 12 parts, Loose(11) leaves 11 parts and
	/// length 100.
	/// </summary>
	public virtual void StartFireJoystick()
	{
		if (isOnAttack || attackTime > 0 || bodyParts.Count <= 4) {
			return;
		}
		speedScale = 35f ;
		isOnAttack = true ;
		attackTime = attackMaxDurationTime ;
		isNearEndOfAttack = false ;

		if (IsPlayer ()) {
			Loose (bodyParts.Count - 1);
		} else {
			int random = Random.Range (0, 100);
			if (random < 20) {
				Loose (bodyParts.Count - 1);
			}
		}
	}

	/// <summary>
	/// Only resets once no attack is running and the timer is zero, the state CommonUpdate leaves
	/// before calling it.
	/// </summary>
	public virtual void EndFireJoystick()
	{
		if (isOnAttack || attackTime > 0) {
			return;
		}

		isOnAttack = false ;
		attackTime = 0 ;
		speedScale = 1f;
	}

	public void PlayBoynuzAnimation()
	{
		boynuz1Anim.Play () ;
		boynuz2Anim.Play () ;
	}

	public void UseDoubleGrowBooster()
	{
		// Half duration for AI; only the human logs analytics.
		timeForDoubleGrowBooster = !IsPlayer () ? maxTimeForBoosters / 2 :  maxTimeForBoosters ;
		isUsingDoubleGrowBooster = true ;
		if (IsPlayer ()) {
			AnalyticLogManager.GrowBoosterUse ();
		}
	}

	public void UseGhostBooster()
	{
		timeForGhostBooster = !IsPlayer () ? maxTimeForBoosters / 2 :  maxTimeForBoosters ;
		isUsingGhostBooster = true ;
		if (IsPlayer ()) {
			AnalyticLogManager.GhostBoosterUse ();
		}
		// Applies the reduced alpha at once; CommonUpdate restores it when the timer ends.
		GhostTexture ();
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counts one round's kills and eaten mass and turns them into XP. Levels are checked against the
/// limits read from the XPlimits text resource.
/// </summary>
public class XpManager : MonoBehaviour {
	private int _killCount, _eatableCount, _ejectedEatableCount;
	public int KillCount
	{
		get {return _killCount;}
		private set{ _killCount = value;}
	}
	public int EatableCount{
		get {return _eatableCount;}
		private set{_eatableCount = value;}
	}
	public int EjectedCount{
		get {return _ejectedEatableCount;}
		private set{_ejectedEatableCount = value;}
	}

	private float gameStartTime;
	public int earnedXP;
	private int lastEarnedXpOfGameover;


	private TextAsset xpLimitsAsset;
	private string[] xpLimitsArray;
	public List<int> xpLevelLimits;
	public static XpManager instance;

	// Use this for initialization
	void Start () {
		instance = this;

		xpLimitsAsset = Resources.Load("XPlimits") as TextAsset;

		// Expects one integer limit per line, indexed by XP level. An empty line makes int.Parse
		// throw here.
		xpLimitsArray = xpLimitsAsset.text.Split('\n');

		for (int i = 0; i < xpLimitsArray.Length; i++) {
			xpLevelLimits.Add(int.Parse(xpLimitsArray[i]));
		}
		PrintXpProgressValues ();

	}
	public void ResetValuesForStart(){
		_killCount = 0;
		_eatableCount = 0;
		_ejectedEatableCount = 0;
		// Survival time and the XP formula are both measured from this moment.
		gameStartTime = Time.time;
		earnedXP = 0;
	}
	public void AddKill(){
		_killCount++;
	}
	public void AddEatableMass(){
		_eatableCount++;

	}
	public void AddEjectedEatableMass(){
		_ejectedEatableCount++;
	}

	public void CalculateXPtoAdd(){
		float duration = Time.time - gameStartTime;
		GameManager.instance.guiManager.statisticsPopUp.SetActive (true);
		GameManager.instance.guiManager.eatenMass.text = (_eatableCount + _ejectedEatableCount).ToString();
		GameManager.instance.guiManager.eatenEnemy.text = KillCount.ToString ();
		GameManager.instance.guiManager.survivalTime.text = ((int)duration).ToString () + " 秒";
        AnalyticLogManager.ClassicSurviveTime((int)duration);
        AnalyticLogManager.ClassicKillCount(KillCount);

        if (!SkinManager.instance.useSkinManager)
        {
            return;
        }

		//if no veteran skin left return
		if((Items.currentXpLevel / 5) >= SkinManager.instance.skinsVeteran.Count)
		{
			return;
		}
		//give xp to player


		earnedXP +=  ( int)(duration * 0.6f);
		// The bonus per eaten piece is 0 under 10 s, 0.1 under 30 s, 0.15 under 60 s, then 0.2.
		earnedXP +=  (int)(_eatableCount * (duration >= 10 ? (duration >= 30? (duration >= 60 ? 0.2f : 0.15f) : 0.1f) : 0));
		earnedXP +=  _killCount * 5;
		earnedXP *= 2;

		GameManager.instance.guiManager.SetDoubleXpPopUp(true , earnedXP);

	}
	public void CalculateXPlevel ( bool isDouble = false)
	{
	    Debug.Log("lordetec--XpManager--经验是否加倍CalculateXPlevel:" + isDouble);
		//if not for Double
		if (!isDouble) {
            //Show here insert ads
            MyAdvertisementManager.OnShowInnerAds(5);
        }
		GameManager.instance.guiManager.SetDoubleXpPopUp (false , 0);

        // earnedXP was already doubled in CalculateXPtoAdd, so the video path gives four times the
        // base.
        if ( isDouble)
			earnedXP *=2;

		Items.currentInterXp +=earnedXP;
		//If after earning there is a level pass
		if (Items.currentInterXp > xpLevelLimits [Items.currentXpLevel]) {
			//calculate kac level atlamisim (sayi)
			int levelUpKac = Items.currentInterXp;
			int levelGainedKac = 0;

			//this loop iterates until actual earned xp is smaller thatn need tabhis means
			//if last need xp is 100 and you earn 150 it levelsup and stops because after extracting 100 from 150 it is 50 ,smaller than earlier than need
			for (;  levelUpKac > xpLevelLimits[levelGainedKac + Items.currentXpLevel]; levelUpKac -= xpLevelLimits[levelGainedKac + Items.currentXpLevel],levelGainedKac++);

			//According to the loop the latest element is actual current xp
			Items.currentInterXp = levelUpKac;
			//also new xp level is that iterating
			Items.currentXpLevel += levelGainedKac;

            if (levelGainedKac > 0)
            {
                AnalyticLogManager.UserLevels(Items.currentXpLevel);
            }

			//We check with new level if new skin is unlocked or not
			CheckNewExperienceSkins();

			PrintXpProgressValues ();
		}
		else
			//if no xp level is passed then we play these anim gui
			StartCoroutine(GameManager.instance.guiManager.PlayEarnedXPAnim(earnedXP.ToString()));
	}

	private void CheckNewExperienceSkins(){
		// unlockedExperienceSkins is an underscore-separated list such as 1_3_2_. Each skin index
		// up to level/5 is appended at most once.
		if (!Items.unlockedExperienceSkins.Contains ((Items.currentXpLevel / 5).ToString ())) {
			//1_3_2_ -> unlockedsk
			for (int skinIndex = 1; skinIndex < (Items.currentXpLevel / 5 + 1); skinIndex++) {
				if (!Items.unlockedExperienceSkins.Contains ("_" + skinIndex.ToString () + "_")) {
					Items.unlockedExperienceSkins += skinIndex.ToString () + "_";
					AnalyticLogManager.UnlockVeteranSkin(skinIndex);
				}
			}

			//New skin unlocked			
			GameManager.instance.guiManager.ShowXpLevelReachedPopUp (Items.currentXpLevel , true);
			//now equip And Set it on players skin
			SkinManager.instance.ChangeMySkin(Items.currentXpLevel / 5 , (int)SkinType.veteran);
		}
		else
			GameManager.instance.guiManager.ShowXpLevelReachedPopUp (Items.currentXpLevel, false);
	}


	public void PrintXpProgressValues(){
		GameManager.instance.guiManager.currentInterXpText.text = Items.currentInterXp.ToString ();
		GameManager.instance.guiManager.nextXpLevelText.text = xpLevelLimits [Items.currentXpLevel].ToString ();
		GameManager.instance.guiManager.currentXpLevelText.text = Items.currentXpLevel.ToString ();

		// The float cast avoids integer division. Example: 50 of 200 fills 0.25.
		GameManager.instance.guiManager.currentInterXpProgresImage.fillAmount = (float)Items.currentInterXp / xpLevelLimits [Items.currentXpLevel];
	}

}

/*
 * Counts game launches by adding one to a PlayerPrefs counter on Start. PostScoreToLeaderboard
 * only raises Items.bestScore when the new score is higher.
 */
using UnityEngine;

public class GameServicesController : MonoBehaviour {

	private bool isIOSAuthenticated;
	private string leaderBoardNameIOS = "com.lanbenex.insatiaio.highscore";
    private int openCount;
	// Use this for initialization
	void Start () {
        openCount = PlayerPrefs.GetInt("gameOpenCount",0);
        openCount++;
        PlayerPrefs.SetInt("gameOpenCount", openCount);
	}
    void ProcessIOSAuthentication(bool a_success)
    {
        if (a_success)
        {
            isIOSAuthenticated = true;
        }
        else
        {
            isIOSAuthenticated = false;
        }
    }

    public void ShowLeaderboards()
    {
    }

    public static void PostScoreToLeaderboard(int score)
    {
        // A lower or equal score leaves the stored best unchanged.
        if (score > Items.bestScore)
            Items.bestScore = score;
    }
}

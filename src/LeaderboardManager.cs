/*
 * Shows a live ranking during play. Once per second, MyUpdate copies each player's name and score
 * from GameManager.instance.allPlayers into a reused list of PlayerInfo and sorts it by score,
 * highest first. It then records the local player's 1-based rank and writes the top five into a
 * Text, with the local player's name in red. MyUpdate is not a Unity callback, so something else
 * must call it every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;

public class LeaderboardManager : MonoBehaviour {

    public Text leaderList;

    private List<PlayerInfo> playerList;
    private StringBuilder sb;
    public int playerRank;
    /// <summary>
    /// A countdown in seconds, so the list is rebuilt about once per second rather than every
    /// frame.
    /// </summary>
    private float updateTime = 1f;

    // Use this for initialization
    void Start () {
        playerList = new List<PlayerInfo>();
        // One slot for each enemy plus the local player. The copy loop indexes playerList by
        // position in allPlayers, so allPlayers.Count must not exceed enemyCount + 1.
        for (int i = 0; i < GameManager.enemyCount + 1; i++)
        {
            playerList.Add(new PlayerInfo());
        }
        sb = new StringBuilder();
        // Until the first refresh, the local player is ranked last.
        playerRank = GameManager.enemyCount + 1;
    }
	
	public void MyUpdate () {
        if (GameManager.instance.gameState != GameState.InGame || GameManager.instance.allPlayers.Count <= 1)
            return;
        
        updateTime -= Time.deltaTime;

        if (updateTime <= 0)
        {
            updateTime = 1f;
            List<Player> allPlayers = GameManager.instance.allPlayers;
            // Clears the reused builder so that each refresh starts from empty text.
            sb.Remove(0, sb.Length);

            for (int i = 0; i < allPlayers.Count; i++)
            {
                playerList[i].username = allPlayers[i].name;
                playerList[i].score = allPlayers[i].score;
                if (allPlayers[i].IsPlayer())
                    playerList[i].isPlayer = true;
                else
                    playerList[i].isPlayer = false;
            }
            playerList.Sort();
            // FindIndex returns -1 when no entry is the local player, which makes the rank 0.
            playerRank = playerList.FindIndex(info => info.isPlayer) + 1;

            // Shows the top five, so playerList needs at least five entries.
            for (int i = 0; i < 5; i++)
            {
                // The local player's line shows the name in red without the score, while every
                // other line shows name and score.
                if (playerList[i].isPlayer)
                {
                    sb.AppendLine("<color=#DE4D4EFF>" + playerList[i].username + "</color>");//red
                }
                else
                {
                    sb.AppendLine(playerList[i].username + " " + playerList[i].score);
                }
            }
            leaderList.text = sb.ToString();
        }
    }
}

public class PlayerInfo : IComparable<PlayerInfo>
{
    public string username;
    public int score;
    public bool isPlayer;

    public PlayerInfo()
    {
    }

    public PlayerInfo(string username, int score, bool isPlayer)
    {
        this.username = username;
        this.score = score;
        this.isPlayer = isPlayer;
    }

    public int CompareTo(PlayerInfo other)
    {
        // The arguments are reversed to sort in descending order. For example, with scores 5 and
        // 9, the 9 comes first. Ties have no guaranteed order, because List.Sort is not stable.
        return other.score.CompareTo(score);
    }
}

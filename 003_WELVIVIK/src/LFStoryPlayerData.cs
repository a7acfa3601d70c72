/*
 * Tracks one story-mode player's record for a match: costume, slot index, death state and lives.
 * The constructor finds the Photon player whose ID matches the player and grants two lives when
 * its "lifeitem" property is true. Die spends one life per call and marks game over at zero.
 */
using Photon;
using UnityEngine;

public class LFStoryPlayerData : LFRulePlayerData
{
    public string currentCostume;
    public bool isDie;
    public float gameoverTime;
    public int index;//idx
    public int remainLife = 1;

    public LFPlayer player;
    public LFStoryPlayerData(int apiid, LFPlayer storyPlayer, string costumecode, int idx, int photonid)
    {
        apiUserId = apiid;
        player = storyPlayer;
        this.ID = player.ID;
        this.userName = player.userName;
        this.currentCostume = costumecode;
        this.index = idx;
        gameoverTime = 0;
        killCount = 0;
        isDie = false;
        photonPlayerId = photonid;

        bool isExtraLife = false;
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            if (PhotonNetwork.playerList[i].ID == player.photonPlayerID)
            {
                isExtraLife = PhotonNetwork.playerList[i].GetProperty<bool>("lifeitem");
                break;
            }
        }

        // No matching Photon player leaves isExtraLife false, so the player gets one life.
        remainLife = isExtraLife ? 2 : 1;
    }

    public override string getCurrentCostume()
    {
        return currentCostume;
    }

    public override bool Die()
    {
        remainLife--;

        // Because the test is <= 0, a later call also returns true and resets gameoverTime to the
        // current time.
        if (remainLife <= 0)
        {
            gameOver = true;
            gameoverTime = Time.time;
            isDie = true;
            return true;
        }

        return false;

    }
}

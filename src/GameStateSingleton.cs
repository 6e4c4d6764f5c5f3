/*
 * Holds session values (distance, score) and per-user saved records in one lazily created
 * instance, and forwards obstacle and avatar calls to the managers it owns. The private
 * constructor builds both managers once, so every caller shares them. Saved values live in
 * PlayerPrefs under keys prefixed with the per-user id string, so a different id string reads a
 * different set of records.
 */
using UnityEngine;

public class GameStateSingleton
{
    private static GameStateSingleton gInstance = null;

    //Managers
    private ObstacleManager     _obstacleManager;
    private AvatarManager       _avatarManager;

    // static instance
    public static GameStateSingleton Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = new GameStateSingleton();
            }
            return gInstance;
        }
    }

    /// <summary>
    /// creates game managers
    /// </summary>
    private GameStateSingleton()
    {
        _obstacleManager   = new ObstacleManager();
        _avatarManager  = new AvatarManager();
    }

    /// <summary>
    /// Clears the static bonus respawn flag and index, the session score and this run's obstacle
    /// list. CurrentDistance and the saved records are left as they are. The obstacle calls below
    /// need this to have run once, because it is what creates the list they read.
    /// </summary>
    public void ResetGameState()
    {
        ABonusScript.gBonusRespawned = false;
        ABonusScript.gBonusIndex     = 0;
        GameStateSingleton.Instance.CurrentScore = 0;
        _obstacleManager.ResetObstacles();
    }

    public float CurrentDistance { get; set; }
    public int CurrentScore { get; set; }


    // STORED DATA

    public float BestDistance
    {
        get
        {
            // PlayerPrefs returns 0 for a missing key, so a new user starts with a best distance,
            // coin total and best score of 0.
            return PlayerPrefs.GetFloat(PlayerPrefs.GetString("TencentUserID") + "BestDistance");
        }
        set
        {
            PlayerPrefs.SetFloat(PlayerPrefs.GetString("TencentUserID") + "BestDistance", value);
        }
    }

    public int TotalCoins
    {
        get
        {
            return PlayerPrefs.GetInt(PlayerPrefs.GetString("TencentUserID") + "TotalCoins");
        }
        set
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetString("TencentUserID") + "TotalCoins", value);
        }
    }

    public int BestScore
    {
        get
        {
            return PlayerPrefs.GetInt(PlayerPrefs.GetString("TencentUserID") + "BestScore");
        }
        set
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetString("TencentUserID") + "BestScore", value);
        }
    }

    public bool WasTutorialShowed
    {
        get
        {
            // Only a stored 1 counts as shown. A missing key reads as 0, so it counts as not
            // shown.
            if (PlayerPrefs.GetInt(PlayerPrefs.GetString("TencentUserID") + "WasTutorialShowed") == 1)
                return true;
            return false;
        }
        set
        {
            PlayerPrefs.SetInt(PlayerPrefs.GetString("TencentUserID") + "WasTutorialShowed", (value == true ? 1 : 0));
        }
    }

    public void SaveObstacleTakenInfo(string obstacle)
    {
        _obstacleManager.SaveObstacleTakenInfo(obstacle);
    }
    public bool IsObstacleTaken(string obstacle)
    {
        return _obstacleManager.IsObstacleTaken(obstacle);
    }
    public bool IsObstacleInPrefs(string obstacle)
    {
        return _obstacleManager.IsObstacleInPrefs(obstacle);
    }

    public string GetCurrentAvatar()
    {
        return _avatarManager.GetCurrentAvatar();
    }

    public bool SetCurrentAvatar(string avatar)
    {
        return _avatarManager.SetCurrentAvatar(avatar);
    }

    public bool IsAvatarBought(string avatar)
    {
        return _avatarManager.IsAvatarBought(avatar);
    }

    /// <summary>
    /// Unlike UnlockAvatar, buying also plays the buy sound effect. Both write the same ownership
    /// key.
    /// </summary>
    public void BuyAvatar(string avatar)
    {
        _avatarManager.BuyAvatar(avatar);

        SFXControllerScript.Instance.Play("buy");
    }

    public void UnlockAvatar(string avatar)
    {
        _avatarManager.UnlockAvatar(avatar);
    }
}

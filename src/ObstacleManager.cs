/*
 * Records which obstacles were taken in the current run in a static list that all instances share,
 * and marks each one in PlayerPrefs under the per-user prefix. ResetObstacles is what creates the
 * list, so it must run before the other list calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleManager
{
    private readonly string _obstacleTakenInfo  = "obstacle_taken_";
    private static List<string> _obstacles;

    public ObstacleManager()
    {
    }

    public void ResetObstacles()
    {
        _obstacles = new List<string>();
    }

    public void SaveObstacleTakenInfo(string obstacle)
    {
        // An obstacle already taken in this run is ignored. IsObstacleInPrefs still finds
        // obstacles saved in earlier runs.
        if (!IsObstacleTaken(obstacle))
        {
            _obstacles.Add(_obstacleTakenInfo + obstacle);
            PlayerPrefs.SetInt(PlayerPrefs.GetString("TencentUserID") + _obstacleTakenInfo + obstacle, 1);
        }
    }

    public bool IsObstacleTaken(string obstacle)
    {
        return _obstacles.Contains(_obstacleTakenInfo + obstacle);
    }

    public bool IsObstacleInPrefs(string obstacle)
    {
        return PlayerPrefs.HasKey(PlayerPrefs.GetString("TencentUserID") + _obstacleTakenInfo + obstacle);
    }
}

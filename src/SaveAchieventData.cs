using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Achievement statistics in PlayerPrefs. Index 0 counts in total; index 1 counts this game and
/// marks "current_&lt;name&gt;_10" and "_30" when the game's count reaches them. Keeps no scene
/// references, so the unattached instance AbsBehaviour may create works the same.
/// </summary>
public class SaveAchieventData : AbsBehaviour<SaveAchieventData>
{
    // The six obstacle statistics in the order of achievements 1-24, four ids each.
    private static readonly string[] Statistics = { "statisticsWarningColumn", "statistcsJar", "statistcsBurshwood", "statistcsBarricade", "statistcsCartion", "statistcsBench" };

    private readonly Dictionary<string, int> _gameCounts = new Dictionary<string, int>();
    private bool _finish;

    public void statisticsWarningColumn(int index) { Count("statisticsWarningColumn", index); }
    public void statistcsJar(int index) { Count("statistcsJar", index); }
    public void statistcsBurshwood(int index) { Count("statistcsBurshwood", index); }
    public void statistcsBarricade(int index) { Count("statistcsBarricade", index); }
    public void statistcsCartion(int index) { Count("statistcsCartion", index); }
    public void statistcsBench(int index) { Count("statistcsBench", index); }

    /// <summary>A death also ends this game's counts.</summary>
    public void statistcsDeath(int index)
    {
        Add("statistcsDeath");
        _gameCounts.Clear();
    }

    public void statistcsCumulative(int index)
    {
        Add("statistcsCumulative");
    }

    public void statistcsRewardGold(int gold)
    {
        GameStateSingleton.Instance.TotalCoins += gold;
    }

    /// <summary>
    /// The achievement ids 1-29 for the list; also records whether any is reached and unclaimed.
    /// </summary>
    public List<object> getFinishtypes()
    {
        List<object> ids = new List<object>();
        _finish = false;
        for (int id = 1; id <= 29; id++)
        {
            ids.Add(id);
            if (!PlayerPrefs.HasKey("Finish_ach_" + id) && Reached(id))
            {
                _finish = true;
            }
        }
        return ids;
    }

    public bool getFinishtype()
    {
        return _finish;
    }

    private void Count(string name, int index)
    {
        if (index == 0)
        {
            Add(name);
            return;
        }
        int n;
        _gameCounts.TryGetValue(name, out n);
        _gameCounts[name] = ++n;
        if (n == 10 || n == 30)
        {
            PlayerPrefs.SetInt("current_" + name + "_" + n, 1);
        }
    }

    private static void Add(string name)
    {
        PlayerPrefs.SetInt(name, PlayerPrefs.GetInt(name) + 1);
    }

    /// <summary>
    /// Realization's rules with the table's goals: per statistic, ids 4k+1/4k+2 are totals and
    /// 4k+3/4k+4 one-game markers; 25-27 deaths, 28-29 all glued items.
    /// </summary>
    private static bool Reached(int id)
    {
        string goal = Singletons<AchievementManager>.Instance.GetItem(id).AchievementLength;
        string name = id > 27 ? "statistcsCumulative" : id > 24 ? "statistcsDeath" : Statistics[(id - 1) / 4];
        if (id <= 24 && (id - 1) % 4 >= 2)
        {
            return PlayerPrefs.HasKey("current_" + name + "_" + goal);
        }
        return PlayerPrefs.GetInt(name) >= int.Parse(goal);
    }
}

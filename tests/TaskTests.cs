// Daily tasks, achievements and game-service reports; the tables and counts they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TaskTests : GameTest
{
    static GameStateSingleton Game => GameStateSingleton.Instance;
    /// <summary>
    /// Reads one task table row by id. An id outside the table throws KeyNotFoundException, as row
    /// 22 shows.
    /// </summary>
    static Tasks Row(int id) => Singletons<TaskManager>.Instance.GetItem(id);
    /// <summary>
    /// Filled by each Panel call and read by Node. It is cleared first so a second panel does not
    /// find the old slots.
    /// </summary>
    readonly List<GameObject> _slots = new List<GameObject>();
    GameObject _can;

    // The task panel: three slots; fresh achievement counts.
    Task Panel()
    {
        Make<SaveAchieventData>();
        // The "Can" tag marks where MoveTxt popups appear, which the first-slot check reads.
        _can = new GameObject("can") { tag = "Can" };
        _slots.Clear();
        for (int i = 0; i < 3; i++) _slots.Add(Slot());
        return Make<Task>("task_1", _slots[0], "task_2", _slots[1], "task_3", _slots[2],
            "task_Image", new GameObject("taskBadge"), "ach_Image", new GameObject("achBadge"));
    }

    /// <summary>
    /// Finds a named descendant of one of the three slots.
    /// </summary>
    GameObject Node(int slot, string name) => UnityFind.FindTheChildNode(_slots[slot], name).gameObject;

    // The game-over side: HUD, ads (none ready), the ball's avatar object and table; returns the ball.
    static MagnetoScript EndGameScene()
    {
        Sfx();
        // The URL points at a closed local port, so no time server answers.
        Make<EndGameScript>("_hud", Hud(out _, out _, out _), "_url", "http://127.0.0.1:1/"); // no time server
        Make<AdScript>();
        // Both ad flags are false, so no ad is ready.
        AdScript.ifLoad = msyandroidCallback.videoAdv = false;
        Make<CharacterMagnetoReplace>();
        Make<MagnetTableScript>();
        return Make<MagnetoScript>();
    }

    // One game: start, glue each item n times in turn, hit something bigger.
    static void Play(MagnetoScript ball, int n, params AObstacleScript[] items)
    {
        // Each glue passes its index i, and each game ends in one OnGameOver, which adds one death
        // to "statistcsDeath".
        ball.RestartGame();
        foreach (AObstacleScript item in items)
            for (int i = 0; i < n; i++) MagnetoScript.OnObstacleGlued(ball, item, i);
        MagnetoScript.OnGameOver(ball);
    }

    [Fact]
    public void TablesLoadEveryRowTyped()
    {
        for (int id = 1; id <= 21; id++)
            Assert.Equal((id, "Coin*" + Row(id).RewradNum), (Row(id).ID, Row(id).Reward));
        var goals = new[] { "20", "50", "100", "500", "1000" };
        for (int id = 1; id <= 29; id++)
        {
            Achievement a = Singletons<AchievementManager>.Instance.GetItem(id);
            Assert.Equal(id, a.ID);
            // Ids 25 to 29 take their goal from the list by id minus 25, for example 27 gives
            // "100". Lower ids give "10" when odd and "30" when even.
            Assert.Equal(id > 24 ? goals[id - 25] : id % 2 == 1 ? "10" : "30", a.AchievementLength);
            // Achievements 27 and 29 award balls. All the others award coins.
            Assert.Equal(id == 27 ? "Ladybug ball" : id == 29 ? "Fox ball" : "Coin*" + a.AwardNumber, a.AchievementAward);
        }
        Assert.Throws<KeyNotFoundException>(() => Row(22));
    }

    [Fact]
    public void DailyTasksDrawProgressClaimAndClearNextDay()
    {
        // The panel draws tasks only from 5:00 local time, so the expectations follow the current
        // hour.
        bool drawn = DateTime.Now.Hour >= 5; // no draw before 5:00
        Task task = Panel();
        Assert.Equal(drawn, PlayerPrefs.HasKey("任务"));
        for (int i = 0; drawn && i < 3; i++)
        {
            Tasks row = Row(task.random[i]);
            // Slot i draws from its own id range: 1–7, 8–13 or 14–21.
            Assert.InRange(row.ID, new[] { 1, 8, 14 }[i], new[] { 7, 13, 21 }[i]);
            Assert.Equal(row.Describe, Node(i, "TaskDescribe").GetComponent<Text>().text);
            Assert.Equal(row.RewradNum, PlayerPrefs.GetInt("rewardNum" + (i + 1)));
        }

        // Writing the prefs the panel reads puts row 2, with a reward of 30, into slot 1.
        PlayerPrefs.SetString("describe1", Row(2).Describe); // three benches
        PlayerPrefs.SetInt("rewardNum1", 30);
        // Four benches against a goal of three: progress stays at "3/3", the bar is full, the
        // claim button shows and one popup appears.
        for (int i = 0; i < 4; i++) task.taskCollection("bench");
        task.Init();
        Assert.Equal("3/3", Node(0, "Speedofprogress").GetComponent<Text>().text);
        Assert.Equal(1f, Node(0, "TaskSli").GetComponent<Image>().fillAmount);
        Assert.True(Node(0, "ButtonShow").activeSelf);
        Assert.Equal("MoveTxt(Clone)", _can.transform.GetChild(0).name);

        Hud(out _, out _, out _);
        // Claiming slot 1 adds its 30 coins and swaps the claim button for the finished one.
        Make<Taskcurrent>("ID", 1).getReward();
        Assert.Equal(30, Game.TotalCoins);
        Assert.True(Node(0, "ButtonFinish").activeSelf);
        Assert.False(Node(0, "ButtonShow").activeSelf);

        // The next day's start clears the progress (and draws again from 5:00).
        PlayerPrefs.SetInt("Year", DateTime.Now.Year);
        PlayerPrefs.SetInt("Month", DateTime.Now.Month);
        PlayerPrefs.SetInt("Day", DateTime.Now.Day - 1);
        // With the stored date set to yesterday, a new panel clears "Finish_1", "checkpoint_1" and
        // "speed1". The stored day moves to today only when a draw happens.
        PlayerPrefs.SetInt("任务", 1);
        task = Panel();
        Assert.False(PlayerPrefs.HasKey("Finish_1"));
        Assert.Equal((0, 0f), (PlayerPrefs.GetInt("checkpoint_1"), PlayerPrefs.GetFloat("speed1")));
        Assert.Equal(drawn, PlayerPrefs.GetInt("Day") == DateTime.Now.Day);

        // Items taken after that clear but before the 5:00 draw still count for the old tasks; the draw starts afresh.
        PlayerPrefs.SetString("describe1", Row(2).Describe);
        for (int i = 0; i < 3; i++) task.taskCollection("bench");
        Make<Taskcurrent>("ID", 1).getReward();
        // Once getRandom and Init have run, slot 1 has an empty bar and no "Finish_1" key.
        task.getRandom();
        task.Init();
        Assert.Equal((0f, false), (Node(0, "TaskSli").GetComponent<Image>().fillAmount, PlayerPrefs.HasKey("Finish_1")));
    }

    [Fact]
    public void EachTaskRowCountsOnlyItsItemOrBall()
    {
        Task task = Panel();
        // Per row, the obstacle or ball (prefab) name it counts; row 14 counts items per game instead.
        var words = "donica bench Cone box barykada worSmieci cat betoniara ambulans tree cow pig dog - puppy kurczak koala bear pigC fox mouse".Split();
        for (int id = 1; id <= 21; id++)
        {
            // The same id ranges as the draw decide the slot.
            int slot = id < 8 ? 1 : id < 14 ? 2 : 3;
            // Only the tested slot gets a description. The other slots stay empty so they count
            // nothing.
            for (int s = 1; s <= 3; s++) PlayerPrefs.SetString("describe" + s, s == slot ? Row(id).Describe : "");
            foreach (var name in words.Where(w => w != "-"))
            {
                PlayerPrefs.SetInt("checkpoint_" + slot, 0);
                task.taskCollection(name);
                // The match uses Contains, so each name that holds the row's word counts. For
                // example, row 12 ("pig") expects both "pig" and "pigC" to count.
                Assert.True((name.Contains(words[id - 1]) ? 1 : 0) == PlayerPrefs.GetInt("checkpoint_" + slot), id + " " + name);
            }
        }
    }

    [Fact]
    public void AchievementsCountListAndClaimBallsAndCoins()
    {
        Task task = Panel();
        MagnetoScript ball = EndGameScene();
        // One game with the default ball raises "checkpoint_3" to 1.
        PlayerPrefs.SetString("describe3", Row(16).Describe); // games with the chicken ball (the default)
        Play(ball, 10, new GameObject("bench").AddComponent<AObstacleScript>());
        Assert.Equal(1, PlayerPrefs.GetInt("checkpoint_3"));
        // Ten benches give a bench count of 10, one death and a cumulative value of 11.
        Assert.Equal((10, 1, 11), (PlayerPrefs.GetInt("statistcsBench"), PlayerPrefs.GetInt("statistcsDeath"), PlayerPrefs.GetInt("statistcsCumulative")));
        Assert.True(task.ach_Image.activeSelf);

        // The list: one cell per achievement, from a cell prefab outside the scene.
        var cell = (GameObject)Resources.Load("cell");
        GameObject Btn(string n)
        {
            var b = (GameObject)Resources.Load(n);
            b.transform.SetParent(cell.transform);
            return b;
        }
        // The four Text components are added in order, so index 3 is SpeedTxt, the progress text
        // that State reads.
        var prefab = Make<Realization>(cell, "Achievementdescription", cell.AddComponent<Text>(),
            "AchievementAward", cell.AddComponent<Text>(), "ID", cell.AddComponent<Text>(), "SpeedTxt", cell.AddComponent<Text>(),
            "Skill", cell.AddComponent<Image>(), "hideBtn", Btn("HideBtn"), "showBtn", Btn("ShowBtn"), "finBtn", Btn("FinBtn"));
        Transform content = new GameObject("content").transform;
        Make<InitData>().scrollController = Make<ScrollableAreaController>("cellPrefab", prefab, "content", content);
        Engine.Frame();
        // One cell per achievement. Achievement id sits at child id minus 1.
        Assert.Equal(29, content.childCount);
        GameObject Cell(int id) => content.GetChild(id - 1).gameObject;
        string State(int id) => Cell(id).name + " " + Cell(id).GetComponents<Text>()[3].text + " " + UnityFind.FindTheChildNode(Cell(id), "ShowBtn").gameObject.activeSelf;
        // For example, 21 is complete at "10/10" and claimable, 25 shows "1/20" after one game,
        // and 28 shows "11/500".
        Assert.Equal(new[] { "21 10/10 True", "22 10/30 False", "23 10/10 True", "24 0/0 False", "25 1/20 False", "28 11/500 False" },
            new[] { 21, 22, 23, 24, 25, 28 }.Select(State));

        var events = Make<EventSystem>();
        var refresh = Make<RefreshData>();
        void Claim(int id)
        {
            events.SetSelectedGameObject(UnityFind.FindTheChildNode(Cell(id), "ShowBtn").gameObject);
            refresh.btnClick();
        }
        // A claim selects the cell's show button and then calls btnClick. 21 gives 20 coins and 23
        // gives 50 more, making 70. The badge turns off once nothing is left to claim.
        Claim(21);
        Assert.Equal(20, Game.TotalCoins);
        Assert.True(UnityFind.FindTheChildNode(Cell(21), "FinBtn").gameObject.activeSelf);
        Assert.True(task.ach_Image.activeSelf); // 23 is still unclaimed
        Claim(23);
        Assert.Equal(70, Game.TotalCoins);
        Assert.False(task.ach_Image.activeSelf);
        // 27 and 29 unlock the ladybug and fox balls and leave the coins untouched.
        Claim(27);
        Claim(29);
        Assert.True(Game.IsAvatarBought("ladybug") && Game.IsAvatarBought("fox"));
        Assert.Equal(70, Game.TotalCoins);
    }

    [Fact]
    public void OneGameMarkersCountFromTheStartOfTheGameAndEndAtDeath()
    {
        Panel();
        MagnetoScript ball = EndGameScene();
        // With "10 items per game" drawn, it counts once at the tenth item; later items still count for slot 1 and the achievements.
        PlayerPrefs.SetString("describe1", Row(2).Describe); // three benches
        PlayerPrefs.SetString("describe3", Row(14).Describe);
        var cone = new GameObject("Cone").AddComponent<AObstacleScript>();
        // Two games of 9 cones each reach 18 in all, but neither reaches 10 within one game, so no
        // marker is set.
        Play(ball, 9, cone);
        Play(ball, 9, cone);
        Assert.False(PlayerPrefs.HasKey("current_statisticsWarningColumn_10"));
        // The third game glues 30 cones and 30 benches and sets both markers. Cones total 9 + 9 +
        // 30 = 48 over three deaths, the bench task stops at its goal of 3, and the per-game task
        // counts once.
        Play(ball, 30, cone, new GameObject("bench").AddComponent<AObstacleScript>());
        Assert.True(PlayerPrefs.HasKey("current_statisticsWarningColumn_10") && PlayerPrefs.HasKey("current_statisticsWarningColumn_30"));
        Assert.Equal((48, 3, 3, 1), (PlayerPrefs.GetInt("statisticsWarningColumn"), PlayerPrefs.GetInt("statistcsDeath"),
            PlayerPrefs.GetInt("checkpoint_1"), PlayerPrefs.GetInt("checkpoint_3")));
    }

    [Fact]
    public void GameServiceReportsReachSocial()
    {
        Hud(out _, out _, out _);
        Make<BestScoreScript>("_renderers", new MeshRenderer[0]);
        Engine.Frame(); // the best-score marker joins the events in Start
        var ball = Make<MagnetoScript>();
        ball.RestartGame();
        Game.CurrentScore = 12;
        Game.BestScore = 5;
        Game.TotalCoins = 120;
        // One glue with a null obstacle and one coin. The game then ends with score 12 above best
        // 5 and 120 coins.
        MagnetoScript.OnObstacleGlued(ball, null, 0);
        CoinScript.OnCoin();
        MagnetoScript.OnGameOver(ball);
        DirectionBlockScript.OnDirectionBlockTriggered(Make<DirectionBlockScript>()); // first corner
        string P(string a) => "Social.ReportProgress " + a + " 100";
        // The four progress reports come first, then score 12 to "BestScore", then
        // "RookieDistance" from the first corner.
        Assert.Equal(new[] { P("NoShield"), P("NoMagnet"), P("LightWeight"), P("GoldMiner"),
            "Social.ReportScore 12 BestScore", P("RookieDistance") }, Log.Where(l => l.StartsWith("Social")));
    }
}

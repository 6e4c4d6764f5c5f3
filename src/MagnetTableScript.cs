using UnityEngine;
using System.Collections;

/// <summary>
/// On the ball's avatar object: holds the glued obstacles, records them, and counts them up on the
/// result screen.
/// </summary>
public class MagnetTableScript : MonoBehaviour
{
    public delegate void ScoreHandler(int counter, int score);
    public static ScoreHandler OnScore = (c, s) => { };
    public static ScoreHandler OnScored = (c, s) => { };

    // Items glued this game.
    public static int nowScore;
    public static bool ifNew;

    [SerializeField]
    private float _countDelay = 0.1f;

    void Awake()
    {
        MagnetoScript.OnPreStart += PreStart;
        MagnetoScript.OnObstacleGlued += Glue;
    }

    // OnResultShow is joined in Start: ResultScript's copy of this object wakes on Instantiate and
    // raises OnResultShow in the same frame, but the copy's script is destroyed before any Start.
    void Start()
    {
        ResultScript.OnResultShow += CountUp;
    }

    void OnDestroy()
    {
        MagnetoScript.OnPreStart -= PreStart;
        MagnetoScript.OnObstacleGlued -= Glue;
        ResultScript.OnResultShow -= CountUp;
    }

    private void PreStart(MagnetoScript magneto)
    {
        nowScore = 0;
    }

    private void Glue(MagnetoScript magneto, AObstacleScript obstacle, float timer)
    {
        obstacle.transform.SetParent(transform);
        nowScore++;
        if (!GameStateSingleton.Instance.IsObstacleInPrefs(obstacle.name))
            ifNew = true;
        GameStateSingleton.Instance.SaveObstacleTakenInfo(obstacle.name);
        Task.task.taskCollection(obstacle.name);
    }

    private void CountUp()
    {
        StartCoroutine(CountCoroutine());
    }

    private IEnumerator CountCoroutine()
    {
        int score = GameStateSingleton.Instance.CurrentScore;
        for (int i = 1; i <= score; i++)
        {
            yield return new WaitForSeconds(_countDelay);
            OnScore(i, score);
        }
        OnScored(score, score);
    }
}

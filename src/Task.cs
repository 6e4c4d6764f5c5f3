/*
 * Runs a daily set of three tasks whose whole state lives in PlayerPrefs keys. Awake caches each
 * slot's UI children, then starts a coroutine that checks the clock once a minute. When the stored
 * date is behind today, the coroutine clears the day's keys; from 05:00 it rolls a new set from
 * TaskManager and redraws the panel. Gameplay passes hit object names to taskCollection, which
 * matches them against the stored descriptions and advances a slot counter through checkpoint_1.
 * The counter is capped at 3, and its fraction is written to speedN. refreshBtn turns speedN and
 * Finish_N into button and badge states, and Taskcurrent sets Finish_N when a reward is claimed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Task : MonoBehaviour
{
    private int task_Length;    //总的任务量
    public int current_Length;    //当前任务量

    /// <summary>
    /// Assigned in Awake, after the coroutine's first pass has already run. Taskcurrent reaches
    /// refreshBtn through this handle, so it stays null until some Task has awakened.
    /// </summary>
    public static Task task;

    /// <summary>
    /// Slot panels. InitObj looks up the same seven child names under each one.
    /// </summary>
    [SerializeField] private GameObject task_1;
    [SerializeField] private GameObject task_2;
    [SerializeField] private GameObject task_3;
    /// <summary>
    /// Badge that refreshBtn shows when a finished slot is still unclaimed.
    /// </summary>
    [SerializeField] private GameObject task_Image;
    /// <summary>
    /// Achievement badge, driven by SaveAchieventData.getFinishtype in refreshBtn.
    /// </summary>
    [SerializeField] public GameObject ach_Image;
    [SerializeField] public GameObject image;


    //Task_2 文本显示及button
    private Transform task_1_TaskReward;
    private Transform task_2_TaskReward;
    private Transform task_3_TaskReward;

    private Transform task_1_TaskDescibe;
    private Transform task_2_TaskDescibe;
    private Transform task_3_TaskDescibe;

    //Task_1 进度条显示以及结束状态
    private Transform task_1_TaskSil;
    private Transform task_2_TaskSil;
    private Transform task_3_TaskSil;

    private Transform task1_ButtonShow;  //Button按钮为接收奖励
    private Transform task2_ButtonShow;  //Button按钮为接收奖励
    private Transform task3_ButtonShow;  //Button按钮为接收奖励


    private Transform task1_ButtonHide;   //Button按钮为关闭
    private Transform task2_ButtonHide;   //Button按钮为关闭
    private Transform task3_ButtonHide;   //Button按钮为关闭

    private Transform task1_ButtonFinsih; //Button按钮为完成任务
    private Transform task2_ButtonFinsih; //Button按钮为完成任务
    private Transform task3_ButtonFinsih; //Button按钮为完成任务

    /// <summary>
    /// Text nodes showing the checkpoint count as "n/3".
    /// </summary>
    private Transform task1_Percentage;
    private Transform task2_Percentage;
    private Transform task3_Percentage;

    private int currentCollect;
    /// <summary>
    /// Last ratio computed by refresh_Task.
    /// </summary>
    private float current_Speed;
    public int CurrentCollect
    {
        get
        {
            return currentCollect;
        }
        set
        {
            currentCollect = value;
        }
    }

    public int Task_Length
    {
        get
        {
            return task_Length;
        }
        set
        {
            task_Length = value;
        }
    }
    /// <summary>
    ///  要显示的奖励内容
    /// </summary>
    public List<int> random = new List<int>();

    public static Task_Completion_status taskComple = Task_Completion_status.FINISH;
    public static int task_Type = 1;

    /// <summary>
    /// InitObj must come before the coroutine. The coroutine's first pass runs right away, up to
    /// its first yield, and can call Init, which uses the cached transforms.
    /// </summary>
    private void Awake()
    {
        Debug.Log(CurrentCollect + "1234"+ PlayerPrefs.GetInt("statisticsWarningColumn"));
        InitObj();
        StartCoroutine("UpdataTime");
        Debug.Log("执行");
        task = this;
    }

    /// <summary>
    /// %%%  生成随机任务  %%%
    /// </summary>
    public void getRandom()
    {
        // Int Range excludes its upper bound, so slot 1 draws 1–7, slot 2 draws 8–13 and slot 3
        // draws 14–21. Clearing first keeps the list at exactly three entries for the indexes
        // below.
        random.Clear();
        random.Add(UnityEngine.Random.Range(1, 8));  //生成每轮里第一个任务
        random.Add(UnityEngine.Random.Range(8, 14)); //生成每轮里第二个任务
        random.Add(UnityEngine.Random.Range(14, 22)); //生成每轮里第三个任务

        //检查rendom里面的数字
        foreach (int a in random)
        {
            Debug.Log(a.ToString());
        }

        //存储 具体的奖励数值
        PlayerPrefs.SetInt("rewardNum1", Singletons<TaskManager>.Instance.GetItem(random[0]).RewradNum);
        PlayerPrefs.SetInt("rewardNum2", Singletons<TaskManager>.Instance.GetItem(random[1]).RewradNum);
        PlayerPrefs.SetInt("rewardNum3", Singletons<TaskManager>.Instance.GetItem(random[2]).RewradNum);
        Debug.Log(PlayerPrefs.GetInt("rewardNum1") + "##" + PlayerPrefs.GetInt("rewardNum2") + "##" + PlayerPrefs.GetInt("rewardNum3"));

        //存储奖励 和 描述
        PlayerPrefs.SetString("reward1", Singletons<TaskManager>.Instance.GetItem(random[0]).Reward);
        PlayerPrefs.SetString("reward2", Singletons<TaskManager>.Instance.GetItem(random[1]).Reward);
        PlayerPrefs.SetString("reward3", Singletons<TaskManager>.Instance.GetItem(random[2]).Reward);
        PlayerPrefs.SetString("describe1", Singletons<TaskManager>.Instance.GetItem(random[0]).Describe);
        PlayerPrefs.SetString("describe2", Singletons<TaskManager>.Instance.GetItem(random[1]).Describe);
        PlayerPrefs.SetString("describe3", Singletons<TaskManager>.Instance.GetItem(random[2]).Describe);


        //执行累计关卡
        PlayerPrefs.SetInt("checkpoint_1", 0);
        PlayerPrefs.SetInt("checkpoint_2", 0);
        PlayerPrefs.SetInt("checkpoint_3", 0);
        PlayerPrefs.DeleteKey("speed1");
        PlayerPrefs.DeleteKey("speed2");
        PlayerPrefs.DeleteKey("speed3");
        PlayerPrefs.DeleteKey("Finish_1");
        PlayerPrefs.DeleteKey("Finish_2");
        PlayerPrefs.DeleteKey("Finish_3");
    }

    /// <summary>
    /// 更新时间
    /// </summary>
    private IEnumerator UpdataTime()
    {
        // The day-change check compares the clock with the Year/Month/Day stored when the set was
        // rolled. Example: stored day 4 and today 5, same month and year, with 任务 present, clears
        // the set.
        System.DateTime now = System.DateTime.Now;  // 检查时间
        Debug.Log(string.Format("{0}:{1}", now.Hour, now.Minute) + now.ToString()); //检查当前时间
        Debug.Log(now.Year + "ds" + now.Month + "ds" + now.Day);

        // GetInt returns 0 for a missing key, so on a first run any date counts as later. Nothing
        // is cleared, though, because 任务 is absent too.
        if (now.Year > PlayerPrefs.GetInt("Year"))  //如果当前年份大于记录年份
        {
            if (PlayerPrefs.HasKey("任务"))    //并且玩家第二天登录
            {
                ClearTaskData();
            }
        }
        else if (now.Year == PlayerPrefs.GetInt("Year"))         //当前年份等于记录年份
        {
            if (now.Month > PlayerPrefs.GetInt("Month"))  //并且当前月份大于记录月份
            {
                if (PlayerPrefs.HasKey("任务"))    //并且玩家月末登录
                {
                    ClearTaskData();
                }
            }
            else if (now.Month == PlayerPrefs.GetInt("Month"))      //当前同年同月
            {
                if (now.Day > PlayerPrefs.GetInt("Day")) //并且当前天大于记录的天
                {
                    if (PlayerPrefs.HasKey("任务"))    //并且玩家跨天登录
                    {
                          ClearTaskData();
                    }
                }
            }
        }

        // New sets are rolled only from hour 5. Before that, a pass neither rolls nor redraws, so
        // a set cleared overnight stays cleared until a pass at 05:00 or later.
        if (now.Hour >= 5)
        {
            if (!PlayerPrefs.HasKey("任务"))
            {
                //记录时间
                PlayerPrefs.SetInt("Year", now.Year);
                PlayerPrefs.SetInt("Month", now.Month);
                PlayerPrefs.SetInt("Day", now.Day);
                Debug.Log(now.Year + "d" + now.Month + "d" + now.Day);

                // Marks that today's set exists. ClearTaskData removes it, which lets the next
                // pass from 05:00 roll again.
                PlayerPrefs.SetInt("任务", 1);

                getRandom();  //执行随机数函数
                Init(); //执行初始化
            }
            else
            {
                // The set already exists, so this only redraws from the stored keys.
                Debug.Log(PlayerPrefs.GetString("reward1"));
                Init(); //执行初始化
            }
        }
        // Example: at second 42 this waits 18 s, then checks again.
        yield return new WaitForSeconds(60 - now.Second);
        // Restarts itself instead of looping, so each pass reads the clock anew.
        StartCoroutine("UpdataTime");
    }

    /// <summary>
    /// Deletes the day flag, progress, claim marks, reward counts and counters. The reward and
    /// describe strings stay and keep showing until getRandom overwrites them.
    /// </summary>
    private static void ClearTaskData()
    {
        PlayerPrefs.DeleteKey("任务");
        PlayerPrefs.DeleteKey("speed1");
        PlayerPrefs.DeleteKey("speed2");
        PlayerPrefs.DeleteKey("speed3");
        PlayerPrefs.DeleteKey("Finish_1");
        PlayerPrefs.DeleteKey("Finish_2");
        PlayerPrefs.DeleteKey("Finish_3");
        PlayerPrefs.DeleteKey("rewardNum1");
        PlayerPrefs.DeleteKey("rewardNum2");
        PlayerPrefs.DeleteKey("rewardNum3");
        PlayerPrefs.DeleteKey("checkpoint_1");
        PlayerPrefs.DeleteKey("checkpoint_2");
        PlayerPrefs.DeleteKey("checkpoint_3");
    }




    /// <summary>
    /// 初始化对象
    /// </summary>
    private void InitObj()
    {
        // Child transforms are looked up once here and reused by Init, refreshTxt and refreshBtn.
        task1_ButtonShow = UnityFind.FindTheChildNode(task_1, "ButtonShow");
        task2_ButtonShow = UnityFind.FindTheChildNode(task_2, "ButtonShow");
        task3_ButtonShow = UnityFind.FindTheChildNode(task_3, "ButtonShow");

        task1_ButtonHide = UnityFind.FindTheChildNode(task_1, "ButtonHide");
        task2_ButtonHide = UnityFind.FindTheChildNode(task_2, "ButtonHide");
        task3_ButtonHide = UnityFind.FindTheChildNode(task_3, "ButtonHide");

        task_1_TaskReward = UnityFind.FindTheChildNode(task_1, "TaskReward");
        task_2_TaskReward = UnityFind.FindTheChildNode(task_2, "TaskReward");
        task_3_TaskReward = UnityFind.FindTheChildNode(task_3, "TaskReward");

        task_1_TaskDescibe = UnityFind.FindTheChildNode(task_1, "TaskDescribe");
        task_2_TaskDescibe = UnityFind.FindTheChildNode(task_2, "TaskDescribe");
        task_3_TaskDescibe = UnityFind.FindTheChildNode(task_3, "TaskDescribe");

        task1_ButtonFinsih = UnityFind.FindTheChildNode(task_1, "ButtonFinish");
        task2_ButtonFinsih = UnityFind.FindTheChildNode(task_2, "ButtonFinish");
        task3_ButtonFinsih = UnityFind.FindTheChildNode(task_3, "ButtonFinish");

        task_1_TaskSil = UnityFind.FindTheChildNode(task_1,"TaskSli");
        task_2_TaskSil = UnityFind.FindTheChildNode(task_2, "TaskSli");
        task_3_TaskSil = UnityFind.FindTheChildNode(task_3, "TaskSli");

        task1_Percentage = UnityFind.FindTheChildNode(task_1,"Speedofprogress");
        task2_Percentage = UnityFind.FindTheChildNode(task_2, "Speedofprogress");
        task3_Percentage = UnityFind.FindTheChildNode(task_3, "Speedofprogress");

    }

    /// <summary>
    /// Redraws texts and bars, then buttons, then the counters. Example: checkpoint_2 = 2 shows
    /// "2/3" in slot 2.
    /// </summary>
    public void Init()
    {
        Debug.Log("初始化");
        refreshTxt();   //刷新文本
        refreshBtn();   //刷新按纽
        task1_Percentage.GetComponent<Text>().text = PlayerPrefs.GetInt("checkpoint_1").ToString()+ "/3";
        task2_Percentage.GetComponent<Text>().text = PlayerPrefs.GetInt("checkpoint_2").ToString() + "/3";
        task3_Percentage.GetComponent<Text>().text = PlayerPrefs.GetInt("checkpoint_3").ToString() + "/3";
    }


    /// <summary>
    /// %%%  刷新文本  %%%
    /// </summary>
    public void refreshTxt()  //刷新文本
    {
        // Missing keys give empty text and a fill of 0, so a slot without progress shows an empty
        // bar.
        task_1_TaskReward.GetComponent<Text>().text = PlayerPrefs.GetString("reward1");
        task_2_TaskReward.GetComponent<Text>().text = PlayerPrefs.GetString("reward2");
        task_3_TaskReward.GetComponent<Text>().text = PlayerPrefs.GetString("reward3");
        task_1_TaskDescibe.GetComponent<Text>().text = PlayerPrefs.GetString("describe1");
        task_2_TaskDescibe.GetComponent<Text>().text = PlayerPrefs.GetString("describe2");
        task_3_TaskDescibe.GetComponent<Text>().text = PlayerPrefs.GetString("describe3");
        task_1_TaskSil.GetComponent<Image>().fillAmount = PlayerPrefs.GetFloat("speed1");
        task_2_TaskSil.GetComponent<Image>().fillAmount = PlayerPrefs.GetFloat("speed2");
        task_3_TaskSil.GetComponent<Image>().fillAmount = PlayerPrefs.GetFloat("speed3");


    }

    /// <summary>
    /// 刷新按纽
    /// </summary>
    public void refreshBtn()  //刷新按纽
    {

        // getFinishtypes runs before getFinishtype is read, and the achievement badge follows the
        // value read.
        AbsBehaviour<SaveAchieventData>.Instance.getFinishtypes();
        Debug.Log("调用"+ AbsBehaviour<SaveAchieventData>.Instance.getFinishtype());

        //当下没有任务已经完成时显示图片  否则不显示
        if (AbsBehaviour<SaveAchieventData>.Instance.getFinishtype() == false)
        {
            ach_Image.SetActive(false);
        }
        else
        {
            ach_Image.SetActive(true);
        }

        // Exact comparison with 1 holds because the cap stores 3/3, which is exactly 1.0f. Claimed
        // (Finish_n present) shows the finished button; unclaimed shows the claim button and the
        // badge, which a later claimed slot keeps. Slots below 1 are left untouched.
        bool unclaimed = false;
        if (PlayerPrefs.GetFloat("speed1") == 1)
        {
            Debug.Log("完成任务");
            if (PlayerPrefs.HasKey("Finish_1")) //检查是否接收完奖励
            {
                task_Image.SetActive(unclaimed);
                task1_ButtonShow.gameObject.SetActive(false);
                task1_ButtonHide.gameObject.SetActive(false);
                task1_ButtonFinsih.gameObject.SetActive(true);
            }
            else
            {
                // CreateTxt runs once for each finished, unclaimed slot on every refresh.
                unclaimed = true;
                task_Image.SetActive(true);
                AbsBehaviour<CreateText>.Instance.CreateTxt();
                task1_ButtonShow.gameObject.SetActive(true);
                task1_ButtonHide.gameObject.SetActive(false);
            }


        }
        if (PlayerPrefs.GetFloat("speed2") == 1)
        {
            Debug.Log("完成任务");
            if (PlayerPrefs.HasKey("Finish_2")) //检查是否接收完奖励
            {
                task_Image.SetActive(unclaimed);
                task2_ButtonShow.gameObject.SetActive(false);
                task2_ButtonHide.gameObject.SetActive(false);
                task2_ButtonFinsih.gameObject.SetActive(true);
            }
            else
            {
                unclaimed = true;
                task_Image.SetActive(true);
                AbsBehaviour<CreateText>.Instance.CreateTxt();
                task2_ButtonShow.gameObject.SetActive(true);
                task2_ButtonHide.gameObject.SetActive(false);
            }

        }
        if (PlayerPrefs.GetFloat("speed3") == 1)
        {
            Debug.Log("完成任务");
            if (PlayerPrefs.HasKey("Finish_3")) //检查是否接收完奖励
            {
                task_Image.SetActive(unclaimed);
                task3_ButtonShow.gameObject.SetActive(false);
                task3_ButtonHide.gameObject.SetActive(false);
                task3_ButtonFinsih.gameObject.SetActive(true);
            }
            else
            {
                unclaimed = true;
                task_Image.SetActive(true);
                AbsBehaviour<CreateText>.Instance.CreateTxt();
                task3_ButtonShow.gameObject.SetActive(true);
                task3_ButtonHide.gameObject.SetActive(false);
            }

        }

    }

    /// <summary>
    /// %%%  刷新进度  %%%
    /// </summary>
    public void refresh_Task(int task_Type, float current_Length, float task_Length)  // 刷新进度
    {
        // Callers pass 3 as the total, so counts 0, 1, 2 and 3 give 0, 1/3, 2/3 and 1. Any type
        // other than 1 or 2 writes speed3. The task_Type parameter hides the static field of the
        // same name.
        current_Speed = (current_Length) / (task_Length);
        if (task_Type == 1)
        {
            PlayerPrefs.SetFloat("speed1", current_Speed);
        }
        else if(task_Type == 2)
        {
            PlayerPrefs.SetFloat("speed2", current_Speed);
        }
        else
        {
            PlayerPrefs.SetFloat("speed3", current_Speed);
        }
    }


    /// <summary>
    /// 任务统计
    /// </summary>
    /// <param name="name"></param>
    public void taskCollection(string name)
    {
        // Every call first adds to the cumulative statistic. After that, name and the stored
        // describe1–3 texts decide which slot advances.
        AbsBehaviour<SaveAchieventData>.Instance.statistcsCumulative(0);

        //不同的物体碰撞执行不同的方法
        if (PlayerPrefs.GetString("describe3").Contains("collect 10 items per game"))
        {
            //每个物体加磁加到10为
            if (MagnetTableScript.nowScore == 10 )
            {
                checkpoint_1(3); //执行累计次数加爱
            }
        }
        if (PlayerPrefs.GetString("describe3").Contains("Dog"))
        {
            Debug.Log("执行当前任务");
            if (name.Contains("puppy")) 
            {
                checkpoint_1(3); //执行累计次数加爱
            }

        }
        if (PlayerPrefs.GetString("describe3").Contains("chicken"))
        {
            if (name.Contains("kurczak")) 
            {
                checkpoint_1(3); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }

        }
        if (PlayerPrefs.GetString("describe3").Contains("Koala"))
        {
            if (name.Contains("koala")) 
            {
                checkpoint_1(3); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }

        }
        if (PlayerPrefs.GetString("describe3").Contains("Bear"))
        {
            if (name.Contains("bear")) 
            {
                checkpoint_1(3); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }

        }
        if (PlayerPrefs.GetString("describe3").Contains("Pig"))
        {
            if (name.Contains("pigC")) 
            {
                checkpoint_1(3); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }
        }
        if (PlayerPrefs.GetString("describe3").Contains("Fox"))
        {
            if (name.Contains("fox")) 
            {
                checkpoint_1(3); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }
        }
        if (PlayerPrefs.GetString("describe3").Contains("Mouse"))
        {
            if (name.Contains("mouse")) 
            {
                checkpoint_1(3); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }

        }
        //Celowanie osiagniec
        if (name.Contains("donica"))
        {
            AbsBehaviour<SaveAchieventData>.Instance.statistcsBurshwood(0);
            AbsBehaviour<SaveAchieventData>.Instance.statistcsBurshwood(1);
            Debug.Log("草丛");
            if (PlayerPrefs.GetString("describe1").Contains("草丛"))
            {
                checkpoint_1(1); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }
        }
        if (name.Contains("bench"))
        {
           
            AbsBehaviour<SaveAchieventData>.Instance.statistcsBench(0);
            AbsBehaviour<SaveAchieventData>.Instance.statistcsBench(1);
            Debug.Log("长凳");
            if (PlayerPrefs.GetString("describe1").Contains("长凳"))
            {
                checkpoint_1(1); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }
        }
        if (name.Contains("Cone"))
        {
            AbsBehaviour<SaveAchieventData>.Instance.statisticsWarningColumn(0);
            AbsBehaviour<SaveAchieventData>.Instance.statisticsWarningColumn(1);
            Debug.Log("警示柱");
            if (PlayerPrefs.GetString("describe1").Contains("警示柱"))
            {
                checkpoint_1(1); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }
        }
        
        if (name.Contains("box"))
        {
            AbsBehaviour<SaveAchieventData>.Instance.statistcsCartion(0);
            AbsBehaviour<SaveAchieventData>.Instance.statistcsCartion(1);
            Debug.Log("纸箱");
            if (PlayerPrefs.GetString("describe1").Contains("纸箱"))
            {
                checkpoint_1(1); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }
        }
        if(name.Contains("barykada"))
        {
            AbsBehaviour<SaveAchieventData>.Instance.statistcsBarricade(0);
            AbsBehaviour<SaveAchieventData>.Instance.statistcsBarricade(1);
            Debug.Log("路障");
            if (PlayerPrefs.GetString("describe1").Contains("路障"))
            {
                checkpoint_1(1); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }
        }
        if (name.Contains("worSmieci"))
        {
            AbsBehaviour<SaveAchieventData>.Instance.statistcsJar(0);
            AbsBehaviour<SaveAchieventData>.Instance.statistcsJar(1);
            Debug.Log("罐子");
            if (PlayerPrefs.GetString("describe1").Contains("罐子"))
            {
                checkpoint_1(1); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }
        }

        // Slot 2 objects only advance their task; no achievement counters are touched for them.
        if (name.Contains("betoniara"))
        {
            Debug.Log("泥罐车");
            if (PlayerPrefs.GetString("describe2").Contains("泥罐车"))
            {
                UnityEngine.Debug.Log("执行当前任务");
                checkpoint_1(2); //执行累计次数加爱
            }

        }
        if (name.Contains("ambulans"))
        {
            Debug.Log("救护车");
            if (PlayerPrefs.GetString("describe2").Contains("救护车"))
            {
                UnityEngine.Debug.Log("执行当前任务");
                checkpoint_1(2); //执行累计次数加爱
            }

        }
        if (name.Contains("tree"))
        {
            Debug.Log("树");
            if (PlayerPrefs.GetString("describe2").Contains("树"))
            {
                UnityEngine.Debug.Log("执行当前任务");
                checkpoint_1(2); //执行累计次数加爱
            }

        }
        // Unlike the other animals, the cat advances slot 1 through describe1.
        if (name.Contains("cat"))
        {
            Debug.Log("猫");
            if (PlayerPrefs.GetString("describe1").Contains("猫"))
            {
                checkpoint_1(1); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }

        }
        if (name.Contains("cow"))
        {
            Debug.Log("牛");
            if (PlayerPrefs.GetString("describe2").Contains("牛"))
            {
                UnityEngine.Debug.Log("执行当前任务");
                checkpoint_1(2); //执行累计次数加爱
            }
        }
        // Contains is case-sensitive. A name holding "pigC" matches this check and the slot 3
        // check above.
        if (name.Contains("pig"))
        {
            Debug.Log("猪");
            if (PlayerPrefs.GetString("describe2").Contains("猪"))
            {
                UnityEngine.Debug.Log("执行当前任务");
                checkpoint_1(2); //执行累计次数加爱
            }
        }
        if (name.Contains("dog"))
        {
            Debug.Log("狗");
            if (PlayerPrefs.GetString("describe2").Contains("狗"))
            {

                checkpoint_1(2); //执行累计次数加爱
                Debug.Log("执行当前任务");
            }
        }

    }

    #region    任务累计
    /// <summary>
    /// Reads the slot counter, raises it by at most 1 up to 3, rewrites speedN through
    /// refresh_Task, then saves the counter. Example: checkpoint_2 = 2 becomes 3 and speed2 = 1,
    /// which refreshBtn then treats as finished. At 3 the count stays and the speed is written as 1
    /// again. Types other than 1–3 change nothing, and the panel only updates on the next Init or
    /// refreshBtn.
    /// </summary>
    public void checkpoint_1(int type) //执行累计关卡
    {
        switch (type)
        {
            case 1:
                int a = PlayerPrefs.GetInt("checkpoint_1");
                Debug.Log(a);
                if (a < 3)
                {
                    a++;
                    refresh_Task(1, a, 3);
                }
                else
                {
                    a = a;
                    refresh_Task(1, a, 3);
                }
                PlayerPrefs.SetInt("checkpoint_1", a);
                Debug.Log(PlayerPrefs.GetInt("checkpoint_1")+ "关卡进度");
                break;
            case 2:
                int b = PlayerPrefs.GetInt("checkpoint_2");
                if (b < 3)
                {
                    b++;
                    refresh_Task(2, b, 3);
                }
                else
                {
                    b = b;
                    refresh_Task(2, b, 3);
                }
                Debug.Log(b + "关卡进度");
                PlayerPrefs.SetInt("checkpoint_2", b);
                break;
            case 3:
                int c = PlayerPrefs.GetInt("checkpoint_3");
                if (c < 3)
                {
                    c++;
                    refresh_Task(3, c, 3);
                }
                else
                {
                    c = c;
                    refresh_Task(3, c, 3);
                }
                Debug.Log(c + "关卡进度");
                PlayerPrefs.SetInt("checkpoint_3", c);
                break;
        }
    }    //执行累计关卡

    #endregion
}

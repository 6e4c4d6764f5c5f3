/*
 * Public one-string methods receive SDK results. They set static video-ad flags, replace userId
 * after login, store the order ID and record a purchase in ChargeManagement.buy and PlayerPrefs. A
 * login cancel or failure starts a new login through JSData.inst, and an init failure or logout
 * restarts the app. One pending order is kept in PlayerPrefs, and the Android back key triggers
 * the SDK exit call.
 */
using Assets.Plugins.JSDataSDK;
using UnityEngine;
using UnityEngine.UI;

public class msyandroidCallback : MonoBehaviour
{
    /// <summary>
    /// Placeholder user ID, replaced by logSuccess or logSwicthSuccess.
    /// </summary>
    public static string userId = "123123";
	
	void Awake()
	{
        // Later copies destroy themselves so only the first receiver persists.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
	}


	void Start()
    {
        DontDestroyOnLoad(gameObject);

	}



    /// <summary>
    /// All three flags start true; a successful close also clears videoAdv until video_State
    /// reports another success.
    /// </summary>
    public static bool videoAdv = true;
    public static bool videoClose = true;
    public static bool videoShow = true;
    public void video_Show(string str)
    {
        Debug.Log("视频广告展示结果");
     
        // Only the exact string "suc" counts as success; any other value is treated as failure.
        if (str == "suc")
        {
            videoShow = true;
        }
        else
        {
            videoShow = false;
        }
    }
    public void video_Close(string str)
    {
        Debug.Log("视频广告关闭结果"+str);

        if (str == "suc")
        {
            videoClose = true;
            videoAdv = false;
        }
        else
        {
            videoClose = false;
        }
    }
    public void video_State(string str)
    {
        Debug.Log("视频广告请求结果" + str);

        if (str == "suc")
        {
            videoAdv = true;
        }
        else
        {
            videoAdv = false;
        }
    }
	
    public string orderIDs = "11111111111111111111";
    public void getOrderID(string orderID)
    {
        orderIDs = orderID;
        Debug.Log("获取的订单ID"+orderID+"啦啦啦"+orderIDs);
        
    }

    public void getLoginResult(string loginResult)
    {
        Debug.Log("登陆成功的参数"+loginResult);
        getloginPar(loginResult, 1);
    }
    /// <summary>
    /// Splits on '|' and returns the field at index; for example ("a|b|c", 1) gives "b", and a
    /// string with fewer fields throws IndexOutOfRangeException.
    /// </summary>
    public string getloginPar(string loginResult, int index)
    {
        string[] rid = loginResult.Split('|');
        return rid[index];
    }

    public void initFail(string str)
    {
        Assets.Plugins.JSDataSDK.JSData.inst.restartAPP();
        Debug.Log("返回的参数" + str);
    }
    public void initSuccess(string str)
    {
        Debug.Log("返回的参数" + str);
    }


    public void logSuccess(string str)
    {
        // The literal "logSuccess" selects the device graphics ID; any other string must have at
        // least two '|' fields.
        if(str == "logSuccess")
        {
            userId = SystemInfo.graphicsDeviceID.ToString();
        }
        else
            userId = getloginPar(str,1);
        Debug.Log("返回的参数" + str);
    }

    public void logSwicthSuccess(string str)
    {
        userId = getloginPar(str,1);
        Debug.Log("返回的参数");
    }
    public void logSwitchFail(string str)
    {
        Debug.Log("返回的参数" + str);
    }


    public void logCanel(string str)
    {
        // Starts a new login immediately, so cancelling brings the login prompt straight back.
        Assets.Plugins.JSDataSDK.JSData.inst.onLogin();
        Debug.Log("返回的参数" + str);
    }
    public void logFail(string str)
    {
        Assets.Plugins.JSDataSDK.JSData.inst.onLogin();
        Debug.Log("返回的参数" + str);
    }

    public void onUserLogout(string str)
    {
        // Logout is handled by restarting the app through the SDK.
        Assets.Plugins.JSDataSDK.JSData.inst.restartAPP();
        Debug.Log("返回的参数" + str);
    }

    public void realNameAuthenticate(string str)
    {
        Debug.Log("返回的参数" + str);
    }

    public void payGetOrderId(string str)
    {
        Debug.Log("返回的参数" + str);
    }

    public void paySuccess(string str)
    {
        Debug.Log("返回的参数" + str);
        // The static value lets ChargeManagement hide its screens on its next Update, and the
        // saved key keeps the purchase for later launches.
        ChargeManagement.buy = 1;
        PlayerPrefs.SetInt("HasBuy", 1);
    }
    
    public void payCanel(string str)
    {
        Debug.Log("返回的参数" + str);
    }
    public void payFail(string str)
    {
        Debug.Log("返回的参数" + str);
    }

    public void Exit(string str)
    {
        // Both substrings lead to a quit; a string containing neither is ignored.
        if(str.Contains("sylanixGame"))
        {
            Debug.Log("游戏退出");
            Application.Quit();
        }
        else if (str.Contains("sylanixChanne"))
        {
            Debug.Log("渠道退出");
            Application.Quit();
        }
    }

    public void CDKeyCallback(string param)
    {
        // Expects at least four '*'-separated fields; fewer makes split[3] throw
        // IndexOutOfRangeException.
        string[] split = param.Split('*');
        if(split[0]!="0")
        {
            
        }
        //礼包名称
        if (split[1] != "0")
        {
            
        }
        //礼包码
        if (split[2] != "0")
        {
            
        }
        //礼包过期时间戳
        if (split[3] != "0")
        {
            
        }
    }




    private void OnApplicationQuit()
    {
    }


    public void addmsyQueue(string orderid)
    {
        // Only the first order is kept; later ones are ignored until delAtOrderId deletes the key.
        if (!PlayerPrefs.HasKey("sylanixSingletransfer"))
        {
            PlayerPrefs.SetString("sylanixSingletransfer", orderid);
        }
    }

    public void msypayQueue() {

        string aa = PlayerPrefs.GetString("sylanixSingletransfer");
        // Needs a stored value with at least two '|' fields, or getloginPar throws.
        string bb = getloginPar(aa, 1);
        Debug.Log("需要传入的支付参数订单号" + aa + "商品ID" + bb);
    }

    public void delAtOrderId()
    {
        if (PlayerPrefs.HasKey("sylanixSingletransfer"))
        {
            Debug.Log("删除真正的订单");
            PlayerPrefs.DeleteKey("sylanixSingletransfer");
        }
        Debug.Log(existenceOrder() + "删除之后的结果");
    }

    public bool existenceOrder()
    {
        if (PlayerPrefs.HasKey("sylanixSingletransfer"))
        {
            return true;
        }
        return false;
    }
    void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
        }
        else
        {
        }
    }
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            try
            {
            }
            catch (System.Exception)
            {
            }
        }
        else
        {
        }
    }

    // Update is called once per frame
    void Update () {

        if (RuntimePlatform.Android == Application.platform)
        {
            // In Unity on Android, the back button is reported as KeyCode.Escape.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                JSData.inst.exit();
            }
        }

    }

}

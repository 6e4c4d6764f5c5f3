/*
 * Persistent MonoBehaviour facade over the native SDK. The first instance to wake stores itself in
 * the static inst, builds the Android implementation and immediately calls initAllSdk on it. Its
 * public methods each forward to one JSDataImpl method, so callers elsewhere go through
 * JSData.inst, whose jsdata field is set. Static fields hold flags and labels shared with other
 * code. JSDataImpl is the abstract contract that the Android class fills in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Assets.Plugins.JSDataSDK 
{
    public class JSData : MonoBehaviour
    {
        public List<int> startlist = new List<int>();
        public List<int> endlist = new List<int>();

        /// <summary>
        /// One-time setup flag shared with the AndroidJSDataImpl constructor; once true, neither
        /// builds a native connection again.
        /// </summary>
        public static bool isEnable = false;
        /// <summary>
        /// Set to true on the first Start and stays true for the rest of the process.
        /// </summary>
        public static bool enter = false;
        JSDataImpl jsdata;

        public static uint sev;

        public static int shareOpen = 1;

        public static bool openGB = false;
        public static int type_bye = 0;
        public static bool openNew = true;
        public static bool bilibiliCenter = true;

        public static string baType1 = "ROLE_CREATE";
        public static string baType2 = "ENTER_SERVE";
        public static string baType3 = "LEVEL_UP";
        public static string baType4 = "EXIT_SERVER";
        /// <summary>
        /// The instance that ran the first Awake; BuyUI and msyandroidCallback call through this
        /// reference.
        /// </summary>
        public static JSData inst = null;
        void Awake()
        {
            // Passing the component preserves its whole GameObject across scene loads.
            DontDestroyOnLoad(this);
            if (!isEnable)
            {
                Debug.Log("dd");
                // Only the first instance to wake is stored here; jsdata is assigned only inside
                // this block, so other instances keep a null jsdata.
                inst = this;

                // Built while isEnable is still false, so its constructor performs the Java class
                // lookup and sets the flag itself.
                jsdata = new Assets.Plugins.JSDataSDK.Android.AndroidJSDataImpl(gameObject);


                if (jsdata != null)
                    jsdata.initAllSdk();

                isEnable = true;
            }
        }

        // Use this for initialization
        void Start()
        {

            if (!enter)
            {
                enter = true;
            }
        }

        public void restartAPP()
        {
            // msyandroidCallback calls this on initFail and onUserLogout.
            jsdata.callrestartAPP();
        }

        IEnumerator DelayLogin()
        {
            // Two seconds of scaled time, which stop while Time.timeScale is 0.
            yield return new WaitForSeconds(2);
            jsdata.onLogin();
        }

        public void onPay(long amountByCent, string gameOrderID, string description, string productName, string ProductID)
        {
            // Reaches the Java callPay method with the same five arguments.
            jsdata.onPay(amountByCent, gameOrderID, description, productName, ProductID);
        }

        public void onSetupSpotAd()
        {
            // Ends in the Java _ShowInterstit call.
            jsdata._setupSpotAd();
        }

        public void exit()
        {
            // Reached from msyandroidCallback.Update when the Android back key is pressed.
            jsdata._CallExit();
        }

        

        public void onLogin()
        {
            
            // Also called by msyandroidCallback after a login cancel or failure, which starts a
            // new login right away.
            jsdata.onLogin();
        }

        public void onallInit()
        {
            jsdata.initAllSdk();
        }

        //获取订单号
        public void getOrderIDUnity()
        {
            jsdata.callOrderID();
        }

        public void callRePortRoleInfo(string gameName,
    long roleID,
    string roleName,
    long roleCreateTime,
    string gender,
    long zoneID,
    string zoneName, int roleLevel, long roleCapacity, long vcBalance, int vipLevel, int Power,
    long guildID, string guildName, int guildLevel, long guildLeaderID, long professionid, string Profession, long partyroleID, string partyroleName, string RoleType)
        {
            // All twenty-one values pass straight through in the same order.
            jsdata.onCallrePortRoleInfo(gameName, roleID, roleName, roleCreateTime, gender, zoneID, zoneName, roleLevel, roleCapacity, vcBalance, vipLevel, Power, guildID, guildName, guildLevel, guildLeaderID, professionid, Profession, partyroleID, partyroleName, RoleType);
        }
        public void showBG()
        {
            // The facade name is showBG, while the implementation method is callshowGB.
            jsdata.callshowGB();
        }
        public void checkPay(int checkid)
        {
            jsdata.checkPay(checkid);
        }
        public void callShowCDKey(string checkid)
        {
            jsdata.callShowCDKey(checkid);
        }
        public void showUserCenter(long roleIDCenter, string roleNameCenter)
        {
            

            // Forwards both values to callUserCenter.
            jsdata.callUserCenter(roleIDCenter,roleNameCenter);
        }

        public void sylanix_calllogout()
        {
            // Forwards to calllogout.
            jsdata.calllogout();
        }
    }


    /// <summary>
    /// Abstract contract for the native bridge; each public JSData method calls exactly one of
    /// these, and AndroidJSDataImpl overrides every member.
    /// </summary>
    public abstract class JSDataImpl
    {
        public abstract void calllog();
        public abstract void callstartGame();
        public abstract void calllogoSuc(string gameUserId, string gameUserAccount, string gameUserType);
        public abstract void calllogoRole(string gameUserName, string gameUserZone, string gameUserNameId);
        public abstract void callroleUpdate(string gameUserName, string gameUserId, string gameUserZone, string gameUserSex, int gameUserLevel, string gameUserAge, string gameUserNameId, string type);
        public abstract void calllogout();
        public abstract void calljspay(string gameOrderId, string productDescription, double amount, string currencyType, double virturalAmount, string payType, string virturalType);
        public abstract void calljspaySuc(string orderId,int amount);
        public abstract void callgetgold(string reason, string virturalAmount, string virturalType, double remainingAmount);
        public abstract void callonBeginMission(string Mission);
        public abstract void callonendMission(string Mission);
        public abstract void callonFailMission(string Misson, string reson);
        public abstract void callconcsum(string productBody, string productNumber, string reason, string remainingAmount);
        public abstract void callexitGame();



        public abstract void _CallExit();
        public abstract void _setupSpotAd();

        public abstract void onPay(long amountByCent, string gameOrderID, string description, string productName, string ProductID);
        public abstract void initAllSdk();
        public abstract void onstop();
        public abstract void onLogin();
        public abstract void callOrderID();

        public abstract void onCallrePortRoleInfo(string gameName,
    long roleID,
    string roleName,
    long roleCreateTime,
    string gender,
    long zoneID,
    string zoneName, int roleLevel, long roleCapacity, long vcBalance, int vipLevel, int Power,
    long guildID, string guildName, int guildLevel, long guildLeaderID, long professionid, string Profession, long partyroleID, string partyroleName, string RoleType);



        public abstract void callrestartAPP();
        public abstract void callshowGB();
        public abstract void callUserCenter(long roleIDCenter, string roleNameCenter);
        public abstract void checkPay(int checkID);
        public abstract void callShowCDKey(string uid);
    }
}

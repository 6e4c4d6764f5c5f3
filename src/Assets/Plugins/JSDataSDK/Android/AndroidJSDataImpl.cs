/*
 * Android implementation of JSDataImpl that forwards each SDK call to a static method of one Java
 * class through AndroidJavaClass.CallStatic. The constructor does the class lookup only while the
 * shared JSData.isEnable flag is false, logs and swallows any exception, and then sets the flag.
 * Every method logs and calls Java only when the class handle was obtained, so a failed lookup
 * leaves each call as a log line. Arguments go in an object array in parameter order, so the Java
 * method must have the same name, parameter count, types and order, or the call fails at run time.
 */
using Assets.Plugins.JSDataSDK;
using UnityEngine;


namespace Assets.Plugins.JSDataSDK.Android
{
    public class AndroidJSDataImpl : JSDataImpl
    {
        /// <summary>
        /// Java class handle; stays null if the lookup threw or if the constructor ran after
        /// isEnable was already true.
        /// </summary>
        AndroidJavaClass jc;

        public AndroidJSDataImpl(GameObject go)
        {
            // JSData.Awake checks this same flag before constructing this object, so on the first
            // construction it is still false and the lookup runs; any later instance skips it and
            // keeps a null handle.
            if (!JSData.isEnable)
            {
                Debug.Log("JAdSDKAndroidImpl  ===>>>  JAdSDKAndroidImpl");

                try
                {
                    // Only the class is looked up here; the existence of each static method is not
                    // checked until it is called.
                    jc = new AndroidJavaClass("com.evlavia.jelly.MainActivity");
                    if (jc != null)
                    {
                    }
                }
                catch (System.Exception e)
                {
                    // The exception is logged rather than rethrown, so construction still
                    // completes and jc stays null.
                    Debug.LogError(string.Format("{0} Exception caught.", e));
                }

                // Set whether or not the lookup succeeded, so a failed lookup is not retried by a
                // later construction.
                JSData.isEnable = true;
            }
        }

        public override void _CallExit()
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                // The Java-side name differs from this method's name.
                jc.CallStatic("_callExit");
            }
        }
        public override void _setupSpotAd()
        {
            Debug.Log("JSDataddddddddSDk++++++++++====");
            if (jc != null)
            {
                Debug.Log("jddhdh++++++++++====");
                // The Java method called is _ShowInterstit, not a name matching _setupSpotAd.
                jc.CallStatic("_ShowInterstit");
            }
        }
      


        public override void onPay(long amountByCent, string gameOrderID, string description, string productName,string ProductID)
        {
                Debug.Log("JSDataSDk++++++++++====");
                if (jc != null)
                {
                    // amountByCent is passed as a long, followed by four strings; BuyUI.Buy passes
                    // Product_Price here, 5 by default.
                    jc.CallStatic("callPay",new object[]{amountByCent,gameOrderID,description,productName,ProductID});
                }
        }

        public override void initAllSdk()
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("initAllSdk");
            }
        }

        public override void onstop()
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("onstop");
            }
        }

        public override void onLogin()
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("onLogin");
            }
        }
        public override void callOrderID()
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("callOrderID");
            }
        }


        public override void onCallrePortRoleInfo(string gameName,
    long roleID,
    string roleName,
    long roleCreateTime,
    string gender,
    long zoneID,
    string zoneName, int roleLevel, long roleCapacity, long vcBalance, int vipLevel, int Power,
    long guildID, string guildName, int guildLevel, long guildLeaderID, long professionid, string Profession, long partyroleID, string partyroleName, string RoleType)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                // Twenty-one arguments in the parameter order; the ints and longs are boxed and
                // must line up with int and long parameters on the Java side.
                jc.CallStatic("callrePortRoleInfo", new object[] { gameName, roleID, roleName, roleCreateTime, gender, zoneID, zoneName, roleLevel, roleCapacity, vcBalance, vipLevel, Power, guildID, guildName, guildLevel, guildLeaderID, professionid, Profession, partyroleID, partyroleName, RoleType});
            }
        }
        public override void callrestartAPP()
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("callrestartAPP");
            }
        }
        public override void calllog()
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("calllog");
            }
        }

        public override void callconcsum(string productBody, string productNumber, string reason, string remainingAmount)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                // All four arguments, including remainingAmount, are passed as strings.
                jc.CallStatic("callconcsum", new object[] { productBody, productNumber, reason, remainingAmount });
            }
        }
        public override void callgetgold(string reason, string virturalAmount, string virturalType, double remainingAmount)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                // remainingAmount is a double here, while virturalAmount is a string.
                jc.CallStatic("callgetgold", new object[] {  reason, virturalAmount, virturalType, remainingAmount });
            }
        }
        public override void calljspay(string gameOrderId, string productDescription, double amount, string currencyType, double virturalAmount, string payType, string virturalType)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                // Mixes strings with two doubles; the Java signature must use double for amount
                // and virturalAmount.
                jc.CallStatic("calljspay", new object[] { gameOrderId, productDescription, amount, currencyType, virturalAmount, payType, virturalType });
            }
        }

        public override void calljspaySuc(string orderId,int amount)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                // orderId string followed by an int amount.
                jc.CallStatic("calljspaySuc", new object[] { orderId ,amount });
            }
        }

        public override void calllogoRole(string gameUserName, string gameUserZone, string gameUserNameId)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("calllogoRole", new object[] { gameUserName, gameUserZone, gameUserNameId});
            }
        }

        public override void calllogoSuc(string gameUserId, string gameUserAccount, string gameUserType)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("calllogoSuc",new object[] {gameUserId,gameUserAccount,gameUserType});
            }
        }

        public override void calllogout()
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("calllogout");
            }
        }

        public override void callonBeginMission(string Mission)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("callonBeginMission",new object[] {Mission});
            }
        }

        public override void callonendMission(string Mission)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("callonendMission",new object[] {Mission});
            }
        }

        public override void callonFailMission(string Misson, string reson)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("callonFailMission", new object[] { Misson, reson });
            }
        }

        public override void callroleUpdate(string gameUserName, string gameUserId, string gameUserZone, string gameUserSex, int gameUserLevel , string gameUserAge , string gameUserNameId ,string type)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                // gameUserLevel is the only int among these eight arguments.
                jc.CallStatic("callroleUpdate", new object[] { gameUserName, gameUserId,  gameUserZone, gameUserSex , gameUserLevel ,gameUserAge ,  gameUserNameId , type});
            }
        }




        public override void callstartGame()
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("callstartGame");
            }
        }

        

        public override void callexitGame()
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                // Calls callExitGame with a capital E, which differs from the C# method name
                // callexitGame.
                jc.CallStatic("callExitGame");
            }
        }

        public override void callshowGB()
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                jc.CallStatic("callshowGB");
            }
        }

        public override void callUserCenter(long roleIDCenter, string roleNameCenter)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {

            }
        }
        public override void checkPay(int checkID)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                // The check ID is passed as a single int.
                jc.CallStatic("checkPay", new object[] { checkID });
            }
        }

        public override void callShowCDKey(string uid)
        {
            Debug.Log("JSDataSDk++++++++++====");
            if (jc != null)
            {
                // The uid is forwarded unchanged as the only argument.
                jc.CallStatic("callShowCDKey", new object[] { uid });
            }
        }
    }
}

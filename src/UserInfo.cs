/*
 * Keeps a static enable flag shared by all instances and a static visitor label, and saves a given
 * string under the LoginTai key.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UserInfo : MonoBehaviour
{
    private static bool isEnable;

    public static bool IsEnable
    {
        get
        {
            return isEnable;
        }

        set
        {
            isEnable = value;
        }
    }
    public void LoginTai(string s)
    {
        //首先储存要传过去的字段;
        PlayerPrefs.SetString("LoginTai", s);
    }
    public static string vcoter = "visitor";
}

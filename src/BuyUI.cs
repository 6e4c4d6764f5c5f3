/*
 * Purchase screen that freezes game time while it is enabled and restores normal speed when it is
 * disabled. Buy builds an order ID by appending the current file time to the product ID and starts
 * payment through JSData.inst; Cannel quits the app.
 */
using UnityEngine;
using Assets.Plugins.JSDataSDK;

public class BuyUI : MonoBehaviour {

    void OnEnable()
    {
        Time.timeScale = 0;
    }

    void OnDisable()
    {
        Time.timeScale = 1;
    }

    public  string payOrderID;
    public long Product_Price = 5;
    public string Product_Desc = "购买完全版";
    public string Product_Name = "完全版";
    public string Product_Id = "70000283";

    public void Buy()
    {
        payOrderID = Product_Id + System.DateTime.Now.ToFileTime().ToString();
        JSData.inst.onPay(Product_Price, payOrderID, Product_Desc, Product_Name, Product_Id);
    }

    public void Cannel()
    {
        Application.Quit();
    }
}

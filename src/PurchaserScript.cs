using UnityEngine;

/// <summary>
/// Buys the avatar in front with coins; the price is the number after "*" in its price text.
/// </summary>
public class PurchaserScript : MonoBehaviour
{
    public void Buy()
    {
        int price = int.Parse(CharacterActivation._pricetext.Split('*')[1]);
        if (GameStateSingleton.Instance.TotalCoins < price)
        {
            return;
        }
        GameStateSingleton.Instance.TotalCoins -= price;
        CharacterActivation.CA.Buy();
    }
}

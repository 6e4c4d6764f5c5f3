/// <summary>A coin: a pick-up that adds one coin.</summary>
public class CoinScript : ABonusScript
{
    public delegate void CoinHandler();
    public static CoinHandler OnCoin = () => { };

    // Collected coins are hidden, so a shown coin is one still to take.
    public bool IsEnabled { get { return gameObject.activeSelf; } }

    protected override void Use()
    {
        GameStateSingleton.Instance.TotalCoins++;
        OnCoin();
    }
}

// Stand-in for the in-app billing plugin: no purchase is ever paid, nothing changes.
public class Purchaser
{
    public static Purchaser instance = new Purchaser();

    void NotPaid(int dollars) => UnityEngine.Debug.Log("Purchase of " + dollars + "$ pack was not paid");

    public void BuyWithOneDolar() => NotPaid(1);
    public void BuyWithTwoDolar() => NotPaid(2);
    public void BuyWithFourDolar() => NotPaid(4);
    public void BuyWithSixDolar() => NotPaid(6);
}

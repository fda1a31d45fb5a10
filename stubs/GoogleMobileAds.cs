// Stand-in for the GoogleMobileAds plug-in, an ads and billing service: the purchase interfaces and the
// demo script's message. Nothing here reports a purchase on its own.
namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        void FinishPurchase();
    }

    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
        string AndroidPublicKey { get; }
    }
}

public class GoogleMobileAdsDemoScript : UnityEngine.MonoBehaviour
{
    public static string OutputMessage;
}

using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// IInAppPurchaseHandler for consuming android.test.purchased SKU. 
/// </summary>
public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler
{
    /// <summary>
    /// The only valid SKU for testing purchase flow.
    /// </summary>
    private readonly string[] validSkus = { "android.test.purchased" };

    /// <summary>
    /// Called when in-app purchase SKU on a Google Play is finished.
    /// You should validate result and execute FinishPurchase to consume the purchase.
    /// </summary>
    /// <param name="result">In app purchase result.</param>
    public void OnInAppPurchaseFinished(IInAppPurchaseResult result)
    {
        // The purchase is consumed first; only then is the message for the demo script set.
        result.FinishPurchase();
        GoogleMobileAdsDemoScript.OutputMessage = "Purchase Succeeded! Credit user here.";
    }

    /// <summary>
    /// Check whether the reward SKU is valid and can be provided to the viewer on a device.
    /// Tip: Always implement a server-to-server (S2S) callback to
    /// validate the transaction to prevent credit card fraud.
    /// </summary>
    /// <returns><c>true</c>, if purchase was valid, <c>false</c> otherwise.</returns>
    /// <param name="sku">Sku.</param>
    public bool IsValidPurchase(string sku)
    {
        // The match is exact and case-sensitive, and a null sku equals no entry, so it returns
        // false.
        foreach (string validSku in validSkus)
        {
            if (sku == validSku)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Gets the android public key. Normally, Android public key is
    /// used to perform authentication with the billing service.
    /// However, it is not needed in this case since we use SkipBilling.
    /// </summary>
    /// <value>The android public key.</value>
    public string AndroidPublicKey { get { return null; } }
}

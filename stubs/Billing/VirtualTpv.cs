// Stand-in for the card-payment page (virtual TPV), a billing service of a bank that can't be had
// here. It reads the form the payment screen posts and always answers unpaid: the customer is sent
// to the failure (KO) URL the form names.
using System;

namespace Billing
{
    /// <summary>
    /// The payment service: takes the posted form and tells where the customer lands.
    /// </summary>
    public class VirtualTpv
    {
        /// <summary>
        /// The URL the payment page sends the customer to after the form posted to url: the
        /// Ds_Merchant_UrlKO of the form (unpaid), or null when the form is not a payment.
        /// </summary>
        public static string Pay(string url, string postData)
        {
            foreach (string sPair in postData.Split('&'))
            {
                if (sPair.StartsWith("Ds_Merchant_UrlKO="))
                    return Uri.UnescapeDataString(sPair.Substring("Ds_Merchant_UrlKO=".Length));
            }
            return null;
        }
    }
}

/*
 * Sends AdX sale events for Google Play purchases. It forwards the Play purchase data and
 * signature with the event data, and logs any other payment as an error without sending it.
 */
using System.Threading.Tasks;
using Evtero.Ext;
using BRITEVEX.Android.Common.Adx;
using BRITEVEX.Shared.Payments.Service;

namespace BRITEVEX.Android
{
    public class GoogleAdx : AndroidAdx
    {
        public GoogleAdx(AdxConnect adxConnect) : base(adxConnect)
        {
        }

        #region Overrides of AndroidAdx

        public override Task SendSaleEvent(string data, IPayment payment)
        {
            // The `as` cast gives null both for a non-Google Play purchase and for a null
            // Purchase.
            var googlePlayPurchase = payment.Purchase as InAppPurchases.GooglePlay.GooglePlayPurchase;

            if (googlePlayPurchase == null)
            {
                Log.Error("AdX SendSaleEvent tried to log incorrect payment");
                // Returns a completed task, so callers awaiting the result carry on normally.
                return TaskUtils.CompletedTask;
            }

            return AdxConnect.SendReceipt(data, googlePlayPurchase.PurchaseData, googlePlayPurchase.PurchaseSignature);
        }
        #endregion
    }
}

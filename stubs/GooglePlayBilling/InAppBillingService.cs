// Stand-in for Google Play's In-app Billing service (IInAppBillingService, API v3) and the Play store app answering it.
// It answers unpaid: the purchase screen is always left without paying (Result.Canceled), and no purchase is owned
// unless a test's own call (PlayStore.SetOwnedPurchase) puts one there.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.OS;

namespace Com.Android.Vending.Billing
{
    public interface IInAppBillingService : Java.Interop.IJavaObject
    {
        int IsBillingSupported(int apiVersion, string packageName, string type);
        Bundle GetSkuDetails(int apiVersion, string packageName, string type, Bundle skusBundle);
        Bundle GetBuyIntent(int apiVersion, string packageName, string sku, string type, string developerPayload);
        Bundle GetPurchases(int apiVersion, string packageName, string type, string continuationToken);
        int ConsumePurchase(int apiVersion, string packageName, string purchaseToken);
    }

    public abstract class IInAppBillingServiceStub : Binder, IInAppBillingService
    {
        public static IInAppBillingService AsInterface(IBinder binder) => binder as IInAppBillingService;
        public abstract int IsBillingSupported(int apiVersion, string packageName, string type);
        public abstract Bundle GetSkuDetails(int apiVersion, string packageName, string type, Bundle skusBundle);
        public abstract Bundle GetBuyIntent(int apiVersion, string packageName, string sku, string type, string developerPayload);
        public abstract Bundle GetPurchases(int apiVersion, string packageName, string type, string continuationToken);
        public abstract int ConsumePurchase(int apiVersion, string packageName, string purchaseToken);
    }

    /// <summary>The Play store app of the stand-in device: its product catalogue and the purchases the user owns.</summary>
    public static class PlayStore
    {
        public const string BindAction = "com.android.vending.billing.InAppBillingService.BIND";
        public const string Package = "com.android.vending";
        public const string PurchaseAction = "com.android.vending.billing.PURCHASE";

        private static readonly Dictionary<string, (string type, string price, string title)> Catalogue = new Dictionary<string, (string, string, string)>();
        private static readonly Dictionary<string, (string sku, string type, string data)> Owned = new Dictionary<string, (string, string, string)>();

        [ModuleInitializer]
        internal static void Install()
        {
            Application.Services.Install(BindAction, Package, _ => new Service());
            PendingIntent.SetAnswerer(PurchaseAction, _ => (Result.Canceled, null));
        }

        /// <summary>Lists a product in the store (what getSkuDetails answers).</summary>
        public static void AddProduct(string sku, string type, string price, string title) { lock (Catalogue) Catalogue[sku] = (type, price, title); }

        /// <summary>A test's own call: the user owns a purchase of this product; returns its purchase token.</summary>
        public static string SetOwnedPurchase(string sku, string type = "inapp")
        {
            var token = "token." + sku + "." + Guid.NewGuid().ToString("N");
            var data = "{\"orderId\":\"GPA.0000-" + token.GetHashCode().ToString("x") + "\",\"packageName\":\"" + Application.DevicePackageName + "\",\"productId\":\"" + sku
                + "\",\"purchaseTime\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ",\"purchaseState\":0,\"purchaseToken\":\"" + token + "\"}";
            lock (Owned) Owned[token] = (sku, type, data);
            return token;
        }

        /// <summary>A test's own call: the user pays the purchase screen's next purchase (then it answers unpaid again); the purchase's token goes to <paramref name="issued"/>.</summary>
        public static void PayNextPurchase(Action<string> issued)
        {
            PendingIntent.SetAnswerer(PurchaseAction, intent =>
            {
                PendingIntent.SetAnswerer(PurchaseAction, _ => (Result.Canceled, null));
                var token = SetOwnedPurchase(intent.GetStringExtra("sku"), intent.GetStringExtra("type"));
                issued(token);
                string data;
                lock (Owned) data = Owned[token].data;
                return (Result.Ok, new Intent().PutExtra("RESPONSE_CODE", 0).PutExtra("INAPP_PURCHASE_DATA", data).PutExtra("INAPP_DATA_SIGNATURE", "signed"));
            });
        }

        public static void Reset() { lock (Owned) Owned.Clear(); lock (Catalogue) Catalogue.Clear(); PendingIntent.SetAnswerer(PurchaseAction, _ => (Result.Canceled, null)); }

        private sealed class Service : IInAppBillingServiceStub
        {
            private static Bundle Code(int code) { var b = new Bundle(); b.PutInt("RESPONSE_CODE", code); return b; }

            public override int IsBillingSupported(int apiVersion, string packageName, string type) => apiVersion >= 3 && (type == "inapp" || type == "subs") ? 0 : 3;

            public override Bundle GetSkuDetails(int apiVersion, string packageName, string type, Bundle skusBundle)
            {
                var skus = skusBundle?.GetStringArrayList("ITEM_ID_LIST");
                if (skus == null) return Code(5);
                var result = Code(0);
                lock (Catalogue)
                    result.PutStringArrayList("DETAILS_LIST", skus.Where(s => Catalogue.TryGetValue(s, out var p) && p.type == type)
                        .Select(s => "{\"productId\":\"" + s + "\",\"type\":\"" + type + "\",\"price\":\"" + Catalogue[s].price + "\",\"title\":\"" + Catalogue[s].title + "\",\"description\":\"\"}").ToList());
                return result;
            }

            public override Bundle GetBuyIntent(int apiVersion, string packageName, string sku, string type, string developerPayload)
            {
                lock (Catalogue) if (!Catalogue.ContainsKey(sku)) return Code(4);
                lock (Owned) if (Owned.Values.Any(o => o.sku == sku)) return Code(7);
                var result = Code(0);
                var intent = new Intent(PurchaseAction).SetPackage(Package).PutExtra("sku", sku).PutExtra("type", type).PutExtra("developerPayload", developerPayload);
                result.PutParcelable("BUY_INTENT", PendingIntent.GetActivity(Application.Context, 0, intent, PendingIntentFlags.OneShot));
                return result;
            }

            public override Bundle GetPurchases(int apiVersion, string packageName, string type, string continuationToken)
            {
                List<(string sku, string type, string data)> owned;
                lock (Owned) owned = Owned.Values.Where(o => o.type == type).ToList();
                var result = Code(0);
                result.PutStringArrayList("INAPP_PURCHASE_ITEM_LIST", owned.Select(o => o.sku).ToList());
                result.PutStringArrayList("INAPP_PURCHASE_DATA_LIST", owned.Select(o => o.data).ToList());
                result.PutStringArrayList("INAPP_DATA_SIGNATURE_LIST", owned.Select(o => string.Empty).ToList());
                return result;
            }

            public override int ConsumePurchase(int apiVersion, string packageName, string purchaseToken)
            {
                lock (Owned) return Owned.Remove(purchaseToken ?? string.Empty) ? 0 : 8;
            }
        }
    }
}

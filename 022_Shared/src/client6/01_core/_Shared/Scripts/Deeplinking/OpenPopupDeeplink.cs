/*
 * Deeplink for any open value that has no dedicated type, with that raw value kept in Target. The
 * constants are named target values, but Target is not checked against them here, so any string
 * passes through.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Deeplinking
{
    public class OpenPopupDeeplink : DeeplinkBase
    {
        public const string Album = "Album";
        public const string VipBox = "VipBox";

        public const string CoinsPaymentPage = "BuyCoins";
        public const string BoostersPaymentPage = "BuyBoosters";
        public const string PiggyBank = "Piggy";
        public const string GiftsPopup = "Gifts";
        public readonly string Target;

	    public OpenPopupDeeplink(string target, Dictionary<string, string> parameters) : 
            base(parameters)
	    {
		    Target = target;
	    }
    }
}

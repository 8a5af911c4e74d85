/*
 * Data for one personal offer: coin amounts and cost, discount, image URLs, device and platform
 * ids, triggers, filters, and transaction limits against the current count. imageStream holds the
 * image content itself as a Stream, alongside imageUrl.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public class UserOffer
    {
        public long offerId;
        public double offerCoinsAmount;
        public double basicCoinsAmount;
        public int discountPercent;
        public double offerCoinsCost;
        public int controlGroupPercentage;
        public string imageUrl;
        public System.IO.Stream imageStream;
        public string discountPercentImageUrl;
        public string coinsAmountImageUrl;
        public int deviceID;
        public int platformID;
        public int clientTypeId;
        public string mobileProductID;
        public List<Trigger> offerTriggersTypeId;
        public List<Filter> filters;
        public int maxTransactionNumber;
        public int currentTransactionCount;
    }
}

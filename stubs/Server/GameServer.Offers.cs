// Stand-in for the game's servers, the personal offers and the promotions (LobbyApi's offers/ and lobby/activePromotions):
// each player has one personal offer, triggered by its login and shown once; buying it is a store transaction of the
// offer's coins (completed as the store's are), once only. The day's promotion (GameServer.Bonuses.cs) lasts until the day's end.
using System;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public const long PersonalOfferId = 1;
        public const double PersonalOfferCoins = 300000;
        public const double PersonalOfferCost = 9.99;
        public const string PersonalOfferProduct = "offer_pack_1";
        public static readonly TimeSpan PersonalOfferDuration = TimeSpan.FromHours(1);
        public const int UserLoginTrigger = 3;
        public const int PersonalOfferLimit = 1;

        private string Offers(Player player, string route)
        {
            var now = Clock();
            switch (route)
            {
                case "offers/initialdata":
                    return CommonResult(new
                    {
                        userInitalData = new[]
                        {
                            new
                            {
                                offerId = PersonalOfferId,
                                offerCoinsAmount = PersonalOfferCoins,
                                basicCoinsAmount = PaymentOptions[3].Coins,
                                discountPercent = 0,
                                offerCoinsCost = PersonalOfferCost,
                                mobileProductID = PersonalOfferProduct,
                                offerTriggersTypeId = new[] { new { triggerType = new { triggerType = UserLoginTrigger }, value = 0 } },
                                filters = new object[0],
                                maxTransactionNumber = PersonalOfferLimit,
                                currentTransactionCount = OfferPurchases(player)
                            }
                        }
                    });
                case "offers/showOnce":
                case "offers/showOnceOnTrigger":
                    if (player.OfferShown)
                    {
                        return CommonResult(new { offerId = 0 });
                    }
                    player.OfferShown = true;
                    return CommonResult(new
                    {
                        offerId = PersonalOfferId,
                        timeToFinishInSeconds = (long)PersonalOfferDuration.TotalSeconds,
                        creationTime = new DateTimeOffset(now).ToUnixTimeSeconds(),
                        maxTransactionCount = PersonalOfferLimit,
                        currentTransactionCount = OfferPurchases(player),
                        isForced = 0,
                        userOfferTriggerTypes = new[] { new { triggerType = new { triggerType = UserLoginTrigger }, value = 0 } }
                    });
                case "offers/purchase":
                    // past the offer's limit no transaction is made (the client reads a tran_id of 0 as refused)
                    if (OfferPurchases(player) >= PersonalOfferLimit)
                    {
                        return CommonResult(new { tran_id = 0L });
                    }
                    var transaction = NewTransaction(player, 0, PersonalOfferProduct, PersonalOfferCost, p => PersonalOfferCoins);
                    return CommonResult(new { tran_id = long.Parse(transaction.Ticket) });
                case "lobby/activePromotions":
                    var promotion = DayPromotion(now);
                    return CommonResult(new[]
                    {
                        new
                        {
                            id = promotion,
                            type = promotion == MultiplyXpPromotion ? "MultiplyXp" : promotion == TurboSpecialBonusPromotion ? "TurboSpecialBonus" : "MultiplySpecialBonus",
                            segment_id = 0,
                            active = true,
                            due = new DateTimeOffset(now.Date.AddDays(1)).ToUnixTimeSeconds(),
                            description = promotion == MultiplyXpPromotion ? "Double experience today" : promotion == TurboSpecialBonusPromotion ? "Hourly bonus twice as often today" : "Double hourly bonus today",
                            data = new { multiplier = PromotionMultiplier }
                        }
                    });
                default:
                    return null;
            }
        }

        // The player's completed purchases of its personal offer.
        private int OfferPurchases(Player player)
        {
            return _transactions.Values.Count(t => t.UserId == player.UserId && t.Product == PersonalOfferProduct && t.Status == "OK");
        }
    }
}

/*
 * Pairs one user bonus with an image URL and SKU text, all read-only and set once in the
 * constructor.
 */
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.XHunt.Api.Model
{
    public class XHuntUserBonusInfo
    {
        public UserBonus Bonus { get; }
        public string ImageUrl { get; }
        public string SkuText { get; }


        public XHuntUserBonusInfo(UserBonus bonus, string imageUrl, string skuText)
        {
            Bonus = bonus;
            ImageUrl = imageUrl;
            SkuText = skuText;
        }
    }
}

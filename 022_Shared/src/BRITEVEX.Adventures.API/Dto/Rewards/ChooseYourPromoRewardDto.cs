/*
 * Choose-your-promo reward data, holding only a poll id.
 */
#pragma warning disable 1591
namespace BRITEVEX.Adventures.API.Dto.Rewards
{
    public class ChooseYourPromoRewardDto
    {
        public string pollId;
    }
}

#pragma warning restore 1591

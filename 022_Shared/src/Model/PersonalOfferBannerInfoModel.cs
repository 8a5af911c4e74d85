/*
 * Immutable personal offer banner entry: offer id, rareness, count and total count.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class PersonalOfferBannerInfoModel
    {
        public readonly string OfferId;
        public readonly int Rareness;
        public readonly int Count;
        public readonly int TotalCount;

        public PersonalOfferBannerInfoModel(string offerId, int rareness, int count, int totalCount)
        {
            OfferId = offerId;
            Rareness = rareness;
            Count = count;
            TotalCount = totalCount;
        }

        /// <summary>
        /// This overload leaves OfferId null, so code reading it must handle a missing offer id.
        /// </summary>
        public PersonalOfferBannerInfoModel(int rareness, int count, int totalCount)
        {
            Rareness = rareness;
            Count = count;
            TotalCount = totalCount;
        }
    }
}

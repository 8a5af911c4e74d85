/*
 * Immutable list of personal offer banner entries, with an empty sentinel.
 */
using Core.Utils;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class PersonalOfferBannerModel
    {
        public static readonly PersonalOfferBannerModel Empty = new PersonalOfferBannerModel(Array<PersonalOfferBannerInfoModel>.Empty);

        public readonly PersonalOfferBannerInfoModel[] Data;

        public PersonalOfferBannerModel(PersonalOfferBannerInfoModel[] data)
        {
            Data = data;
        }

        /// <summary>
        /// Null and zero-length arrays both count as empty, the same rule PaymentBannerModel uses.
        /// </summary>
        public bool IsEmpty => Data == null || Data.Length == 0;
    }
}

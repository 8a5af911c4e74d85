/*
 * Carries a token and an active-from and active-to pair of long values as public lowercase fields.
 */
namespace BRITEVEX.MysteryGift.API.Service.Dto
{
    // ReSharper disable once InconsistentNaming
    public class MysteryBonusDto
    {
        public long activeFrom;
        public long activeTo;
        public string token;
    }
}

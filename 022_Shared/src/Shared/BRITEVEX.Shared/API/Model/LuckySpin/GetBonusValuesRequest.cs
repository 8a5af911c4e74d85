/*
 * Bonus-values request with a const bonus type (not an instance field), and the response with the
 * bonus id and its values.
 */
namespace BRITEVEX.Shared.API.Model.LuckySpin
{
    public class GetBonusValuesRequest
    {
        public const string bonusType = "MGAP_BONUS";
        public string session_id;
        public string userId;
        public string uniqueId;
    }

    public class GetBonusValuesResponse
    {
        public long bonusId;
        public double[] bonusValues;
    }
}

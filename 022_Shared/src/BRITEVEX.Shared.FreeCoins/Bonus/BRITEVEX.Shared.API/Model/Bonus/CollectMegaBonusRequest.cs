/*
 * Request for collecting a bonus, sent with the fixed command collectBonus.do and the inherited
 * authentication fields.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using BRITEVEX.Shared.API.Model;

    public class CollectMegaBonusRequest : AuthenticatedRequestBase
    {
        public string bonusType;

        public string userId;

        public int like;

        public long bonusID;

        public readonly string cmd = "collectBonus.do";
    }
}

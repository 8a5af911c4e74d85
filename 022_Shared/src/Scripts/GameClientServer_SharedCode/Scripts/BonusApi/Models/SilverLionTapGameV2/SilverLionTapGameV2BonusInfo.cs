/*
 * Silver Lion tap game bonus payload identified by a Guid string.
 */
namespace BRITEVEX.Bonuses.API.Models.SilverLionTapGameV2
{
    public class SilverLionTapGameV2BonusInfo : BonusInfoBase
    {
        public string Guid;
    }
}

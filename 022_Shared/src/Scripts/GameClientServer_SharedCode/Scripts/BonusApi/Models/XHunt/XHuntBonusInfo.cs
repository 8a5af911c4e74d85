/*
 * XHunt bonus payload: chase id, type string and step number.
 */
namespace BRITEVEX.Bonuses.API.Models.XHunt
{
    public class XHuntBonusInfo : BonusInfoBase
    {
        public string chaseId;
        public string type;
        public int step;
    }
}

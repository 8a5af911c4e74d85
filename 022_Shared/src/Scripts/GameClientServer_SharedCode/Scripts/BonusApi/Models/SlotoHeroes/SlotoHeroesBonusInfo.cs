/*
 * Sloto Heroes bonus payload naming the completed collection set.
 */
namespace BRITEVEX.Bonuses.API.Models.SlotoHeroes
{
    public class SlotoHeroesBonusInfo : BonusInfoBase
    {
        public string completedCollectionSetName;
    }
}

/*
 * Immutable event payload holding one percentage value for a piggy bank badge.
 */
namespace BRITEVEX.PiggyBank.API.Events
{
    public class PiggyBankBadgeData
    {
        public readonly double MoreCoinsPercentage;


        public PiggyBankBadgeData(double moreCoinsPercentage)
        {
            MoreCoinsPercentage = moreCoinsPercentage;
        }
    }
}

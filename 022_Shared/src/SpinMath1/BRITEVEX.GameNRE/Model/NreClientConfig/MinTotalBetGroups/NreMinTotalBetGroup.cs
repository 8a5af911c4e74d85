/*
 * Wraps min total bet ranges; Ranges is readonly but holds the caller's array itself, not a copy.
 */
namespace BRITEVEX.GameNRE.Model.NreClientConfig.MinTotalBetGroups
{
    public class NreMinTotalBetGroup
    {
        public readonly NreMinTotalBetRange[] Ranges;

        public NreMinTotalBetGroup(NreMinTotalBetRange[] ranges)
        {
            Ranges = ranges;
        }
    }
}

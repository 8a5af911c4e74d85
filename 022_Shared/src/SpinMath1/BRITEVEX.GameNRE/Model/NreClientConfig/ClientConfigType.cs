/*
 * Holds the MIN_TOTAL_BET_GROUPS key as a compile-time string constant.
 */
namespace BRITEVEX.GameNRE.Model.NreClientConfig
{
    public class ClientConfigType
    {
        public const string MinTotalBetGroups = "MIN_TOTAL_BET_GROUPS";
    }
}

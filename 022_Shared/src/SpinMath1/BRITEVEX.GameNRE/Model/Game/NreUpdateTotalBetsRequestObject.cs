/*
 * Total-bets requests; NreGameApi sends the by-range subtype only when its multiplier is positive.
 */
namespace BRITEVEX.GameNRE.Model.Game
{
    public class NreUpdateTotalBetsRequestObject : NreRequestObject
    {
        public NreServiceInfo serviceInfo;
    }

    public class NreUpdateTotalBetsByRangeRequestObject : NreUpdateTotalBetsRequestObject
    {
        public double totalBetMultiplier;
    }
}

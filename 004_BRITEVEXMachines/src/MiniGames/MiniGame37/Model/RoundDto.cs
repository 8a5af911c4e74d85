/*
 * A round's results, one PlayerResult per lane, plus the round multiplier.
 */
using NewMinigameEngine.Core;

namespace BRITEVEX.Machines.MiniGames.MiniGame37
{
    public class RoundDto : DtoBase
    {
        public PlayerResult[] Results;
        public int Multiplier;
    }

    public class PlayerResult
    {
        /// <summary>
        /// The converters set LaneId to the result's position in the Results array.
        /// </summary>
        public int LaneId;
        public int PlayerIndex;
        public int Amount;

        public PlayerResult(int laneId, int playerIndex, int amount)
        {
            LaneId = laneId;
            PlayerIndex = playerIndex;
            Amount = amount;
        }
    }
}

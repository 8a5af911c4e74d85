/*
 * String names for the PlayOnLowBet topic and three run-out-of-coins event variants.
 */
namespace BRITEVEX.Machines.PlayOnLowBet
{
    public static class PlayOnLowBetEvent
    {
        public const string Topic = "PlayOnLowBet";
        public const string RunOutOfCoins = "RunOutOfCoins";
        public const string RunOutOfCoinsSeahawk = "RunOutOfCoinsSeahawk";
        public const string RunOutOfCoinsCompositeBet = "RunOutOfCoinsCompositeBet";
    }
}

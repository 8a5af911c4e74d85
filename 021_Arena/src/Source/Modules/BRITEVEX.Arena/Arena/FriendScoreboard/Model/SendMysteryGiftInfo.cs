/*
 * Immutable snapshot of mystery-gift sending: sent and total counts, whether a count is available,
 * a state and a multiplier. The constructor sets each value once and it stays read-only
 * afterwards.
 */
using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Arena.FriendScoreboard
{
    public struct SendMysteryGiftInfo
    {
        public readonly bool CountAvailable;
        public readonly int Sent;
        public readonly int Total;
        public readonly SendMysteryGiftState State;
        public readonly MysteryGiftMultiplier Multiplier;

        public SendMysteryGiftInfo(bool countAvailable, int sent, int total, SendMysteryGiftState state, MysteryGiftMultiplier multiplier)
        {
            CountAvailable = countAvailable;
            Sent = sent;
            Total = total;
            State = state;
            Multiplier = multiplier;
        }
    }
}

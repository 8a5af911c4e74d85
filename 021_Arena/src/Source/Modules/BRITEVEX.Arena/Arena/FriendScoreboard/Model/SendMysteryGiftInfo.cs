using BRITEVEX.Promotions.Model;

namespace BRITEVEX.Arena.FriendScoreboard
{
    /// <summary>
    /// What the scoreboard's gift popup shows of the mystery gift: how many were sent of the day's limit (when the
    /// coupon stats could be refreshed), whether one can be sent to this friend, and the mystery gift promotion's
    /// multiplier when one runs.
    /// </summary>
    public class SendMysteryGiftInfo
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

namespace BRITEVEX.Shared.Payments.Controller
{
    /// <summary>
    /// How the replay-bonus offer after a bonus game ended (BuyReplayBonusController's result): ReplayBonus when the
    /// replay was bought, Share when the player chose to share the win, IsVerifyFailed when the purchase went through
    /// but its verification failed.
    /// </summary>
    public class ReplayBonusResult
    {
        public bool ReplayBonus;

        public bool Share;

        public bool IsVerifyFailed;
    }
}

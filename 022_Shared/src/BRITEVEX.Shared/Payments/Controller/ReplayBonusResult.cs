/*
 * Plain result flags for a replay bonus, sharing, and a failed verification.
 */
namespace BRITEVEX.Shared.Payments.Controller
{
    public class ReplayBonusResult
    {
        public bool ReplayBonus;

        public bool Share;

        public bool IsVerifyFailed;
    }
}

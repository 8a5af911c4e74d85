/*
 * No-op service used when the feature is off: it never reports the popups as shown, ignores the
 * mark call and grants 0 coins. With it, the base flow shows popups on every run.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Machines.PlayOnLowBet.Service
{
    public class PlayOnLowServiceStub : IPlayOnLowBetService
    {
        public bool IsRunOutMoneyShownThisSession { get { return false; } }

        public void RunOutOfMoneyShown() { }

        public Task<double> RequestCoins()
        {
            return Task.FromResult(0.0);
        }
    }
}

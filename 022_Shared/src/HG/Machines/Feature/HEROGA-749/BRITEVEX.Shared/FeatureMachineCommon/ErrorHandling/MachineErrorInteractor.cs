/*
 * Recovers from a machine error by asking the balance service to update the balance, its only
 * recovery step.
 */
using BRITEVEX.Contracts.Balance;

namespace BRITEVEX.FeatureMachineCommon.ErrorHandling
{
    public class MachineErrorInteractor : IMachineErrorInteractor
    {
        private readonly IBalance _balance;

        public MachineErrorInteractor(IBalance balance)
        {
            _balance = balance;
        }

        public void RunRecoveryLogic()
        {
            _balance.UpdateBalance();
        }
    }
}

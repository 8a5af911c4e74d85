/*
 * Synchronous command that takes a view context, recovery info and a cancellation token, and
 * returns nothing to await.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Payments.API.Model;
using System.Threading;

namespace BRITEVEX.PiggyBank.API.Command
{
    public interface IBreakPiggyBankFromRecoveryCommand
    {
        void Execute(IViewContext viewContext, PaymentRecoverInfo recoverInfo, CancellationToken cancellationToken);
    }
}

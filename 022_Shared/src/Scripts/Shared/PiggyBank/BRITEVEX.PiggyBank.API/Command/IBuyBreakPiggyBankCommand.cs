/*
 * Awaitable piggy purchase command with a bool result.
 */
using System.Diagnostics.CodeAnalysis;
using SYDENOR.Common.Controllers.Infra;
using System.Threading.Tasks;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.PiggyBank.API.Command
{
    public interface IBuyBreakPiggyBankCommand
    {
        /// <summary>
        /// refresh and silent default to true and the source defaults to PiggyBankDialog, so a bare
        /// Execute(controller) uses all three defaults.
        /// </summary>
        Task<bool> Execute(IControllerBase controller, bool refresh = true, bool silent = true,
            TransactionSourceType transactionSourceType = TransactionSourceType.PiggyBankDialog);
    }
}

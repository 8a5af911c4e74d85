/*
 * Awaitable command that takes piggy and pinata coin amounts, a view context and a stop token.
 */
using SYDENOR.Common.UI;
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.PiggyBank.API.Command
{
    public interface IBreakPiggyFromRewardCommand
    {
        Task Execute(double piggyCoinsAmount, double pinataCoinsAmount, IViewContext viewContext, CancellationToken stopToken);
    }
}

/*
 * Shows an info popup for an amount from a UI controller and returns a bool.
 */
using SYDENOR.Common.Controllers.Infra;
using System.Threading.Tasks;

namespace BRITEVEX.PiggyBank.API.Command
{
    public interface IShowPiggyBankInfoPopupCommand
    {
        Task<bool> Execute(UIControllerBase controller, double amount, bool trsEnabled);
    }
}

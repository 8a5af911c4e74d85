/*
 * Awaitable command that opens the gems page for a controller, tagged with a transaction source.
 * Unlike the payment-page command, it takes the concrete ControllerBase.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Payments.API.Contracts.Command
{
    public interface IOpenGemsPageCommand
    {
        Task Execute(ControllerBase controller, TransactionSourceType sourceType, string inAppId = "");
    }
}

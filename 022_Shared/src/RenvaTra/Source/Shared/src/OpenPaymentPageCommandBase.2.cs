using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using ApplicationState = SYDENOR.Common.GameState.ApplicationState;

namespace BRITEVEX.Shared
{
    // The store command as IOpenPaymentPageCommand's callers name it: a controller seen by its interface, and no
    // location (the page is opened from an unknown place, as Execute's own default).
    public abstract partial class OpenPaymentPageCommandBase
    {
        Task<PaymentPageResult> IOpenPaymentPageCommand.Execute(IControllerBase controller, TransactionSourceType source,
            PaymentPageTabs startTab, string inAppId)
        {
            return Execute((ControllerBase)controller, source, ApplicationState.Unknown, startTab, inAppId);
        }
    }
}

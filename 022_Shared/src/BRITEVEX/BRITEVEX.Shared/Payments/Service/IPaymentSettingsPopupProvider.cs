/*
 * Shows the payment settings popup in a view context and can be cancelled. IsAvailable reports
 * whether the popup can be offered.
 */
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Payments.Service
{
    public interface IPaymentSettingsPopupProvider
    {
        Task ShowPaymentSettings(IViewContext viewContext, CancellationToken cancellationToken);
        bool IsAvailable { get; }
    }
}

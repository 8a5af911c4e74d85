using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    /// <summary>
    /// ShowPopup as another version names its token (stopToken: PromoCodeErrorPopupController): the popup is shown
    /// in the controller's own view context until the controller stops or the token is cancelled.
    /// </summary>
    public static class StopTokenPopupExtensions
    {
        public static Task<OperationResult<T>> ShowPopup<T>([NotNull] this IControllerBase thisController,
            [NotNull] PopupV3<T> popup, CancellationToken stopToken)
        {
            return ControllerExtensions.ShowPopup(thisController, popup, null, null, stopToken);
        }
    }
}

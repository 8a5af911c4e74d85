/*
 * Configures a connection-lost popup; each method returns IConnectionLostPopup so calls can be
 * chained, and the popup yields an Evtero.Unit result and can be cancelled.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;

namespace BRITEVEX.CommonViews.Popups
{
    public interface IConnectionLostPopup : IContentViewWithResult<Evtero.Unit, AbstractNode>, ICancellable
    {
        IConnectionLostPopup SetGenericErrorText();
        IConnectionLostPopup WithoutCloseButton();
        IConnectionLostPopup WithConnectionErrorText(bool isLocalInternetProblem);
        IConnectionLostPopup SetLocalConnectionErrorText();
        IConnectionLostPopup WithoutCancellation();
    }
}

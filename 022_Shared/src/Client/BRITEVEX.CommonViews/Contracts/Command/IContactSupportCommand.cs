/*
 * Contact-support command with two entry points: one runs under a controller, the other under a
 * locked view context with a cancellation token. Both accept optional popup text, error popup
 * settings and a showing behaviour, all defaulting to null.
 */
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.CommonViews.Contracts.Parameters;
using Evtero.Scene.V3;

namespace BRITEVEX.CommonViews.Contracts.Command
{
	public interface IContactSupportCommand
	{
		Task Execute(IControllerBase controller,
					PopupTextDescriptor popupText = null, 
					IViewContext lockedContext = null,
					ErrorPopupSettings errorPopupSettings = null,
					IShowingBehavior<AbstractNode> showingBehavior = null);

		Task Execute(IViewContext lockedContext,
					CancellationToken token = default(CancellationToken),
					PopupTextDescriptor popupText = null,
					ErrorPopupSettings popupSettings = null,
					IShowingBehavior<AbstractNode> showingBehavior = null);
	}
}

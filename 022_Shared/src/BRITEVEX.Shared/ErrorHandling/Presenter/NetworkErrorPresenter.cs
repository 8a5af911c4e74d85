/*
 * Shows the connection-lost popup with generic error text and no close button in a child view
 * context that this presenter creates and disposes. Initialization starts the modal and returns at
 * once. The presenter completes only when the modal's task finishes; DisposeToken is passed to
 * both the modal and the continuation.
 */
#region using

using System.Threading.Tasks;
using Core;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Popups;

#endregion

namespace BRITEVEX.Viper.Extensions.ErrorHandling
{
	public class NetworkErrorPresenter: PresenterBase
	{
		private readonly IViewContext _viewContext;

		private readonly IConnectionLostPopup _view;

		#region .ctor

		public NetworkErrorPresenter( IViewContext viewContext, IConnectionLostPopup view )
		{
			_viewContext = viewContext.CreateChild();
			_view = view;
		}

		#endregion

		protected override Task OnInitialize()
		{
			ShowPopup();

			return Task.FromResult( Unit.Nothing );
		}

		protected override void OnDispose()
		{
			_viewContext.Dispose();
		}

		private void ShowPopup()
		{
			_view.SetGenericErrorText().WithoutCloseButton();

			_viewContext.ShowModal( _view, DisposeToken ).Then( ( _ ) =>
			{
				Complete();
			}, DisposeToken, Scheduler );
		}
	}
}

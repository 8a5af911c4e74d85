/*
 * Shows a one-button error popup with fixed resource texts as soon as the presenter initializes.
 * It does this in a child view context that it owns and disposes. When the modal's task finishes,
 * the continuation runs on Scheduler and marks the presenter complete.
 */
#region using

using System.Threading.Tasks;
using Core;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.TextResources;

#endregion

namespace BRITEVEX.Viper.Extensions.ErrorHandling
{
	public class DefaultErrorPresenter: PresenterBase
	{
		private readonly IViewContext _viewContext;

		private readonly IGenericPopup _view;


		#region .ctor

		public DefaultErrorPresenter( IViewContext viewContext, IGenericPopup view )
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
			_view.WithOneButton( AppResources.Popups_btnName_Ok, AppResources.Popups_title_OopsEMark, AppResources.SomethingWentWrong );

			// DisposeToken goes to both the modal and its continuation, so disposing the presenter
			// also drops the pending Complete.
			_viewContext.ShowModal( _view, DisposeToken ).Then( ( _ ) =>
			{
				Complete();
			}, DisposeToken, Scheduler );

		}
	}
}

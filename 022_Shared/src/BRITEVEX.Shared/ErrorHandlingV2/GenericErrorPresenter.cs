/*
 * Shows the generic error popup, using texts fetched from the interactor, then marks the presenter
 * complete. OnInitialize starts the work without awaiting it and returns a completed task.
 * Completion is chained with DisposeToken, so disposal before the popup closes skips Complete.
 */
using System;
using System.Threading.Tasks;
using Core;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Viper.Extensions.ErrorHandlingV2.Interactor;

namespace BRITEVEX.Viper.Extensions.ErrorHandlingV2.Presenter
{
	public class GenericErrorPresenter: PresenterBase
	{
		#region .ctor

		private readonly IViewContext _viewContext;
		private readonly IGenericErrorPopup _popup;
		private readonly IGenericErrorInteractor _interactor;

		public GenericErrorPresenter( IViewContext viewContext, IGenericErrorPopup popup, IGenericErrorInteractor interactor )
		{
			_viewContext = viewContext;
			_popup = popup;
			_interactor = interactor;
		}

		#endregion


		protected override Task OnInitialize()
		{
			ShowErrorPopup().Then( Complete, DisposeToken );
			return Task.CompletedTask;
		}

		protected override void OnDispose()
		{
		}

		private async Task< Unit > ShowErrorPopup()
		{
			// A missing or no longer alive context means no popup; the method returns and the
			// presenter completes straight away.
			if ( _viewContext == null || _viewContext.IsAlive == false )
			{
				return Unit.Nothing;
			}

			// The child context is disposed once the modal's task ends, including when ShowModal
			// throws.
			using ( var childViewContext = _viewContext.CreateChild() )
			{
				var descriptor = _interactor.GetPopupDescription();
				_popup.WithText(descriptor);

				await childViewContext.ShowModal( _popup, DisposeToken );
			}

			return Unit.Nothing;
		}
	}
}

/*
 * Shows the connection-lost popup with generic error text and no close button, then marks the
 * presenter complete once the modal's task finishes. If the view context is null or not alive, it
 * skips the popup and completes immediately. OnInitialize starts this work without awaiting it and
 * returns a completed task.
 */
using System;
using System.Threading.Tasks;
using Core;
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.CommonViews.Popups;

namespace BRITEVEX.Viper.Extensions.ErrorHandlingV2.Presenter
{
	public class NetworkErrorPresenter: PresenterBase
	{
		#region .ctor

		private readonly IViewContext _viewContext;
		private readonly IConnectionLostPopup _popup;

		public NetworkErrorPresenter( IViewContext viewContext, IConnectionLostPopup popup )
		{
			_viewContext = viewContext;
			_popup = popup;
		}

		#endregion


		protected override Task OnInitialize()
		{
			ShowErrorPopup().Then( _ => Complete(), DisposeToken );
			return Task.CompletedTask;
		}

		protected override void OnDispose()
		{
		}

		private async Task< Unit > ShowErrorPopup()
		{
			if ( _viewContext == null || _viewContext.IsAlive == false )
			{
				return Unit.Nothing;
			}

			using ( var childViewContext = _viewContext.CreateChild() )
			{
				// The text and the close-button setting are applied before the modal is shown.
				_popup.SetGenericErrorText().WithoutCloseButton();

				await _viewContext.ShowModal( _popup, DisposeToken );
			}

			return Unit.Nothing;
		}
	}
}

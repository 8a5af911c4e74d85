/*
 * Chooses which child presenter shows an error. A null exception, or any type other than
 * NoResponseException, gets the generic popup. An exact NoResponseException gets the network
 * popup. Initialization returns at once without awaiting the child.
 */
using System;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.Network;

namespace BRITEVEX.Viper.Extensions.ErrorHandlingV2.Presenter
{
	public class ErrorPresenter: PresenterBase
	{
		#region .ctor

		private Exception _exception;
		private IViewContext _viewContext;

		public ErrorPresenter( IViewContext viewContext, Exception exception )
		{
			_viewContext = viewContext;
			_exception = exception;
		}

		#endregion


		protected override Task OnInitialize()
		{
			Task taskPresenter;
			if ( _exception == null )
			{
				taskPresenter = AddChild< GenericErrorPresenter >().Observe();
			}
			else
			{
				// This is an exact type match, so a subclass of NoResponseException takes the
				// generic branch.
				if ( _exception.GetType() == typeof( NoResponseException ) )
				{
					taskPresenter = AddChild< NetworkErrorPresenter >().Observe();
				}
				else
				{
					taskPresenter = AddChild< GenericErrorPresenter >().Observe();
				}
			}

			// Completes when the child finishes or faults, so a failing child still ends this
			// presenter.
			taskPresenter.Then( Complete, DisposeToken ).Catch( _ => { Complete(); }, Unit.Nothing, DisposeToken );
			return TaskUtils.CompletedTask;
		}

		protected override void OnDispose()
		{
		}
	}
}

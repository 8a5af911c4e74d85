/*
 * Shows a social-network permission popup and finishes with Accept, Denied or Cancel.
 * Initialization creates the popup. Start attaches the click handler through the caller-supplied
 * Subscribe delegate and shows the popup modally in a child view context. A click requests the
 * UserLikes permission while the view is locked and an overlay is shown. When the permission is
 * granted, user info is refreshed. Stop detaches the handler through Unsubscribe, and Dispose
 * releases the popup.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Services;

namespace BRITEVEX.Shared.Friends
{
	public class AquireFriendPermissionController<TPopup, TResult> : ControllerWithResultBase<AquireFrindPermissionResult>
		where TPopup : Popup<TResult>
	{
		private readonly ISocialNetwork _socialNetwork;
		private readonly UIFactory _uiFactory;
		private readonly IOverlayFactory _overlayFactory;
		private readonly ExecutionStrategies _executionStrategies;
		private readonly CommandFactory _commandFactory;
		private TPopup _popup;
		/// <summary>
		/// Supplied by the caller because the generic TPopup exposes no known click event; both
		/// delegates receive the same handler so it can be detached.
		/// </summary>
		public Action<TPopup, Action> Subscribe;
		public Action<TPopup, Action> Unsubscribe;
		/// <summary>
		/// Passed to the permission request; null is sent as "unknown".
		/// </summary>
		public string Source;

		public AquireFriendPermissionController(ISocialNetwork socialNetwork, UIFactory uiFactory, IOverlayFactory overlayFactory, ExecutionStrategies executionStrategies, CommandFactory commandFactory)
		{
			_socialNetwork = socialNetwork;
			_uiFactory = uiFactory;
			_overlayFactory = overlayFactory;
			_executionStrategies = executionStrategies;
			_commandFactory = commandFactory;
		}

		protected override void OnInitialize()
		{
			_popup = _uiFactory.CreateAndInitialize<TPopup>();
		}

		protected override async void OnStart()
		{
			Subscribe(_popup, OnProvidePermissionsClicked);

			using (var lockedContext = ViewContext.CreateChild())
			{
				await lockedContext.ShowModal(_popup, StopToken);

				// The click handler may already have completed the result before the modal closes;
				// completing again is avoided, so Cancel applies only when the popup is dismissed
				// otherwise.
				if (!Result.IsCompleted)
				{
					Complete(AquireFrindPermissionResult.Cancel);
				}
			}
		}

		protected override void OnStop()
		{
			Unsubscribe(_popup, OnProvidePermissionsClicked);
		}

		protected override void OnDispose()
		{
			_popup.Dispose();
		}

		private async void OnProvidePermissionsClicked()
		{
			using (var lockedContext = await ViewContext.Lock())
			using (_overlayFactory.Show(lockedContext))
			{
				// The request is wrapped in a retry strategy that can show a popup when there is
				// no internet, and it observes StopToken.
				var isGranted = await Exec.AsyncBlock(() => _socialNetwork.AquirePermission(Source ?? "unknown", SocialNetworkPermission.UserLikes))
					.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, lockedContext, false, StopToken))
					.Build();

				if (isGranted)
				{
					// On a grant, the user info update runs before the result is completed.
					_commandFactory.Get<UpdateUserInfoCommand>().Execute();
					Complete(AquireFrindPermissionResult.Accept);
				}
				else
				{
					Complete(AquireFrindPermissionResult.Denied);
				}
			}
		}
	}
}

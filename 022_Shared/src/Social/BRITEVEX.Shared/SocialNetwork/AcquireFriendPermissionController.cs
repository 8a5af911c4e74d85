/*
 * Shows a popup of type TPopup modally and turns the user's response into a permission result.
 * OnInitialize creates the popup, OnStart wires its button through the caller-supplied Subscribe
 * and shows it, OnStop unwires it, and OnDispose disposes it. A click runs the SocialNetwork
 * AcquireAndUpdateFriendsPermission command under a locked view and overlay, then completes with
 * Accept or Denied. Closing the popup without a result completes with Cancel.
 */
using System;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Shared.SocialNetwork
{
	public class AcquireFriendPermissionController<TPopup, TResult> : ControllerWithResultBase<AcquireFrindPermissionResult> where TPopup : PopupV3<TResult>
	{
		private readonly UIFactory _uiFactory;
		private readonly IOverlayFactory _overlayFactory;
		private readonly ExecutionStrategies _executionStrategies;
		private readonly CommandFactory _commandFactory;
		private readonly GenericCommandProxy _commandProxy;

		private TPopup _popup;

		/// <summary>
		/// Both delegates must be set before the controller starts, because OnStart and OnStop call
		/// them without a null check.
		/// </summary>
		public Action<TPopup, Action> Subscribe;
		public Action<TPopup, Action> Unsubscribe;
		public string Source;

		public AcquireFriendPermissionController(UIFactory uiFactory, IOverlayFactory overlayFactory, ExecutionStrategies executionStrategies,
			CommandFactory commandFactory, GenericCommandProxy commandProxy)
		{
			_uiFactory = uiFactory;
			_overlayFactory = overlayFactory;
			_executionStrategies = executionStrategies;
			_commandFactory = commandFactory;
			_commandProxy = commandProxy;
		}

		protected override void OnInitialize()
		{
			_popup = _uiFactory.CreateAndInitialize<TPopup>();
		}

		protected override async void OnStart()
		{
			Subscribe(_popup, OnProvidePermissionsClicked);

			using (var viewContext = ViewContext.CreateChild())
			{
				await viewContext.ShowModal<TResult, AbstractNode>(_popup, StopToken);
				// The click handler may already have completed the result, so Cancel applies only
				// if nothing else did.
				if (!Result.IsCompleted)
				{
					Complete(AcquireFrindPermissionResult.Cancel);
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
				var param = new AcquireFriendsPermissionAndUpdateParams
				{
					Source = Source ?? "unknown",
					StopToken = StopToken,
					ViewContext = lockedContext
				};

				// The topic and name must match the registration in SocialNetworkCommandBinder.
				// Source falls back to "unknown" when the caller left it null.
				if (await _commandProxy.Execute<bool, AcquireFriendsPermissionAndUpdateParams>("SocialNetwork", "AcquireAndUpdateFriendsPermission", param))
				{
					Complete(AcquireFrindPermissionResult.Accept);
				}
				else
				{
					Complete(AcquireFrindPermissionResult.Denied);
				}
			}
		}
	}
}

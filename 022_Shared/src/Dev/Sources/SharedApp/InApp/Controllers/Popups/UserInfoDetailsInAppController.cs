/*
 * Shows a form popup that collects user details for an in-app message and submits them to the
 * server. SetData supplies the message and a stream before start. OnStart waits for the
 * in_app_email assets, builds the popup content and attaches the submit handler. It then
 * initialises the popup from the stream and message, logs an impression and shows the popup until
 * it returns a result. A submit sends the details through SendUserInfoDetailsCommand under an
 * overlay and hands the server result back to the popup.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Network;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.Events;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.InApp.API.Analytics;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.API.Model.InApp;
using BRITEVEX.Shared.InApp.Commands;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.Shared.UserMessages;
using XLog;

namespace BRITEVEX.Shared.InApp
{
	public class UserInfoDetailsInAppController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<InAppPopupResult>
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("UserInfoDetailsInAppController");

		private readonly Evtero.Game _game;
		private readonly WebImageLoader _webImageLoader;
		private readonly RenvatraAnalytics _analytics;
		private readonly InAppExpirationMonitor _inAppExpirationMonitor;
		private readonly IRemoteAssetsHandler _assetsHandler;
		private readonly SendUserInfoDetailsCommand _sendUserInfoDetailsCommand;

		private UserMessageModel _inApp;
		private Stream _stream;

		private InAppGetUserInfoDetailsPopup _popup;

		public UserInfoDetailsInAppController(IUIFactory uiFactory, IOverlayFactory overlayFactory, Evtero.Game game, WebImageLoader webImageLoader, RenvatraAnalytics analytics, InAppExpirationMonitor inAppExpirationMonitor, IRemoteAssetsHandler assetsHandler, SendUserInfoDetailsCommand sendUserInfoDetailsCommand)
			:
				base(uiFactory, overlayFactory)
		{
			_game = game;
			_webImageLoader = webImageLoader;
			_analytics = analytics;
			_inAppExpirationMonitor = inAppExpirationMonitor;
			_assetsHandler = assetsHandler;
			_sendUserInfoDetailsCommand = sendUserInfoDetailsCommand;
		}

		public void SetData(UserMessageModel inApp, Stream stream)
		{
			_inApp = inApp;
			_stream = stream;
		}

		protected override void OnInitialize()
		{
		}

		protected override async void OnStart()
		{
			bool allLoaded = await _assetsHandler.RequestAndWait("in_app_email", StopToken);
			// A stopped controller or a failed asset request closes the flow before any popup
			// exists.
			if (!IsControllerAlive || !allLoaded)
			{
				Complete(InAppPopupResult.Close);
				return;
			}

			var popupContent = await UIFactory.CreateAndInitializeAsync<UserInfoDetailsControl>();
			_popup = new InAppGetUserInfoDetailsPopup(_game, popupContent, UIFactory, _webImageLoader, _inApp.ActionData, false);
			_popup.SubmitButtonClicked += OnSubmitButtonClicked;
			bool isPopupInitialized = await _popup.SetData(_stream, _inApp);

			// If the controller stopped during initialisation, the method returns without
			// completing; OnDispose releases the popup.
			if (!IsControllerAlive)
			{
				return;
			}

			// A popup that failed to initialise is disposed here, and the flow closes without
			// logging an impression.
			if (!isPopupInitialized)
			{
				Log.Error(LogCategory.Feature, "UserInfoDetailsInAppController: popup wasn't initialized");
				_popup.DisposeIfNotNull();
				Complete(InAppPopupResult.Close);
				return;
			}

			_analytics.LogEvent(
				_analytics
					.CreateEventBuilder(InAppEvents.InAppImpressionSuccessEvent(_inApp))
					.ApplyFunnel("transaction")
					.Build());

			InAppPopupResult popupResult = await ShowPopup();
			if (!IsControllerAlive)
			{
				return;
			}

			Complete(popupResult);
		}

		private async void OnSubmitButtonClicked(InAppUserInfoDetailVO data)
		{
			using (OverlayFactory.Show(ViewContext))
			{
				var submitResult = await _sendUserInfoDetailsCommand.Execute(data);

				// If the controller stopped while the details were being sent, it completes with
				// Close and the popup does not receive the result.
				if (!IsControllerAlive)
				{
					Complete(InAppPopupResult.Close);
					return;
				}

				// The handler is detached before the result is passed on, so only one submission
				// is processed for each popup.
				_popup.SubmitButtonClicked -= OnSubmitButtonClicked;
				_popup.ProcessServerResult(submitResult);
			}
		}

		private async Task<InAppPopupResult> ShowPopup()
		{
			// The popup receives expiration ticks only while it is shown; the Disposable removes
			// the handler when the await ends, including when it throws.
			_inAppExpirationMonitor.OnTimerTick += _popup.OnTimerTick;
			using (new Disposable(() => { _inAppExpirationMonitor.OnTimerTick -= _popup.OnTimerTick; }))
			{
				var result = await this
					.CreateAndShowPopup(OverlayFactory, () => _popup,
						ViewContext, _inApp.ShowingBehaviour, StopToken);
				// A result that did not complete maps to Close.
				return result.IsCompleted ? result.Result : InAppPopupResult.Close;
			}
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
			// _popup is null when the controller ended before it was built. Removing handlers that
			// were already removed has no effect, so this can run after ShowPopup's own cleanup.
			if (_popup != null)
			{
				_inAppExpirationMonitor.OnTimerTick -= _popup.OnTimerTick;
				_popup.SubmitButtonClicked -= OnSubmitButtonClicked;
				_popup.Dispose();
			}
		}
	}
}

/*
 * Shows a timed version-update notification for an in-app message. SetData must be called before
 * start to supply the text and lifetime; if it is not, they stay null and 0. On start the
 * controller waits for the upgrade_version remote assets, builds the popup, sets its lifetime and
 * text, and shows it. It completes with Close once showing ends.
 */
using Core;
using Core.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.InApp.Views;

namespace BRITEVEX.Shared.InApp
{
	using UIFactory = SYDENOR.Common.View.UIFactory;
	public class ShowVersionUpdateInAppController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<InAppPopupResult>
	{
		private readonly IRemoteAssetsHandler _assetsHandler;
		private string _notificationText;
		private float _popupLifeTime;

		public ShowVersionUpdateInAppController(UIFactory uiFactory, IOverlayFactory overlayFactory, IRemoteAssetsHandler assetsHandler)
			: base(uiFactory, overlayFactory)
		{
			_assetsHandler = assetsHandler;
		}

		protected override void OnInitialize()
		{
		}

		protected override async void OnStart()
		{
			bool allLoaded = await _assetsHandler.RequestAndWait("upgrade_version", StopToken);

			// Either a stopped controller or a failed asset request ends the flow with Close, and
			// no popup is built.
			if (!IsControllerAlive || !allLoaded)
			{
				Complete(InAppPopupResult.Close);
				return;
			}

			var popup = await TaskUtils.Run(() => UIFactory.CreateAndInitialize<VersionUpdateNotification>());

			// The lifetime comes from VersionUpdateNotificationTimeout in SetData, for example 5
			// if the message data held 5.
			popup.SetTimeToShow(_popupLifeTime);
			popup.SetText(_notificationText);

			await this.ShowPopup(popup, ViewContext, new GenericShowingBehavior<AbstractNode>(), StopToken);

			Complete(InAppPopupResult.Close);
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
		}

		/// <summary>
		/// Copies only the text and timeout out of the model; the model itself is not kept.
		/// </summary>
		public void SetData(UserMessageModel inApp)
		{
			_notificationText = inApp.Data.VersionUpdateNotificationText;
			_popupLifeTime = inApp.Data.VersionUpdateNotificationTimeout;
		}
	}
}

/*
 * Shows the email reminder popup, logs its impression and the user's choice to analytics, and asks
 * the social network for email permission after Next. OnStart drives the flow: CreateRemote calls
 * CreateEmailReminerPopup, which builds the popup, sets the dialog type and logs the impression.
 * OnStart then shows the popup and branches on whether its result is completed or cancelled. Once
 * the popup was created, the session flag in EmailReminderSettings is set before the controller
 * completes with Unit.Nothing.
 */
using System;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Shared.EmailReminder
{
	public class EmailReminderPopupController : UIControllerWithResultBase, ICommandFactoryAware
	{
		readonly ExecutionStrategies _executionStrategies;
		readonly EmailReminderSettings _settings;
		readonly ISocialNetwork _socialNetwork;
		readonly RenvatraAnalytics _analytics;
		readonly ICommandFactory _commandFactory;
		/// <summary>
		/// This dialog type goes into each event-stream event. It is assigned when the popup is
		/// created, so the later logging lambdas read FbDialogTypes.Email.
		/// </summary>
		FbDialogTypes _evetStreamDialogType;

		public EmailReminderPopupController (
			ExecutionStrategies executionStrategies,
			UIFactory uiFactory,
			EmailReminderSettings settings,
			ISocialNetwork socialNetwork,
			RenvatraAnalytics analytics,
			ICommandFactory commandFactory,
			IOverlayFactory overlayFactory
		)
			: base (uiFactory, overlayFactory)
		{
			_executionStrategies = executionStrategies;
			_settings = settings;
			_socialNetwork = socialNetwork;
			_analytics = analytics;
			_commandFactory = commandFactory;
		}

		public override bool HasFastInitialization { get { return true; } }

		public ICommandFactory CommandFactory
		{
			get { return _commandFactory; }
		}

		protected override void OnInitialize ()
		{
		}

		EmailReminderPopup CreateEmailReminerPopup()
		{
			var popup = _uiFactory.CreateAndInitialize<EmailReminderPopup> ();
			_evetStreamDialogType = FbDialogTypes.Email;
			LogEmailPopupOpen ();
			return popup;
		}

		void LogEmailPopupOpen()
		{
			_analytics.TrackUI("/Email/FB-20-Popup/");
			_analytics.LogEvent(() => new PreLoginFbDialogImpressionSuccess(_evetStreamDialogType));
		}

		protected override async void OnStart ()
		{
			// If creation does not complete, the controller finishes at once and leaves the
			// session flag unset.
			var popupResult = await this.CreateRemote(CreateEmailReminerPopup);
			if (!popupResult.IsCompleted)
			{
				Complete(Unit.Nothing);
				return;
			}

			var result = await this.ShowPopup(popupResult.Result);
			if (result.IsCompleted)
			{
				_analytics.TrackUI("/Email/FB-20-Popup/next-button/");
				_analytics.LogEvent(() => new PreLoginFbDialogActionCompleted(_evetStreamDialogType));
				// Requests email permission, retrying through the no-internet popup strategy bound
				// to this controller's view context and stop token. The returned bool is not used.
				await Exec.AsyncBlock(() => _socialNetwork.AquirePermission("email reminder", SocialNetworkPermission.Email))
					.With(func => _executionStrategies.RetryIfNoInternetWithPopup<bool>(func, ViewContext, false, StopToken)).Build();
			}
			else if(result.IsCancelled)
			{
				_analytics.TrackUI("/Email/FB-20-Popup/X-button/");
				_analytics.LogEvent(() => new PreLoginFbDialogActionCancel(_evetStreamDialogType));
			}

			_settings.HasSeenEmailReminderInSession = true;
			Complete(Unit.Nothing);
		}

		protected override void OnStop ()
		{
		}

		protected override void OnDispose ()
		{
		}
	}
}

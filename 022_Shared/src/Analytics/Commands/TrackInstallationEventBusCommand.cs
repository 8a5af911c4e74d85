/*
 * Handles the event bus track installation command. It takes the one-link URL from the params and
 * appends the referral session id and referral user id as query parameters. It logs the result and
 * passes it, with the game session, to the installation tracking service's TrackLogin. Exceptions
 * from that chain go to an empty Catch handler, with Unit.Nothing as the fallback value.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using Evtero;
using SYDENOR.Common;
using XLog;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Shared.Analytics.InstallationTracking;
using BRITEVEX.EventBusExtensions.Params.Analytics;

namespace BRITEVEX.Shared.Analytics.Commands
{
	public class TrackInstallationEventBusCommand : EventBusCommand<TrackInstallationEventBusCommandParams>
	{
		/// <summary>
		/// Lazy, so the tracking service is resolved only when TrackInstall first reads Value, not
		/// when the command is built.
		/// </summary>
		private readonly Lazy<InstallationTrackingService> _installationTracking;

		private readonly IGameSession _gameSession;

		public TrackInstallationEventBusCommand(
				Lazy<InstallationTrackingService> installationTracking, 
				IGameSession gameSession,
				ResponseWithTopic responseWithTopic, 
				IEventBusService busService)
					: base(responseWithTopic, busService)
		{
			this._installationTracking = installationTracking;
			this._gameSession = gameSession;
		}

		protected override Task ProcessCommand(TrackInstallationEventBusCommandParams param)
		{
			// The Catch handler does nothing with the exception and supplies Unit.Nothing in its
			// place, so a failing TrackLogin call does not surface from this method.
			return Observable.FromAsync(() => TrackInstall(param))
				.Catch((Exception _) => { }, Unit.Nothing, CancellationToken.None, null);
		}

		public async Task<Unit> TrackInstall(TrackInstallationEventBusCommandParams param)
		{
			string url = param.OneLink;

			url = UrlUtils.AddParamToUrl(url, "referralSessionId", param.ReferralSessionId);
			url = UrlUtils.AddParamToUrl(url, "referralUserId", param.ReferralUserId);

			Log.Info("Track linking " + url + " .");

			await this._installationTracking.Value.TrackLogin(this._gameSession, url);

			return Unit.Nothing;
		}

		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(TrackInstallationEventBusCommand));

	}
}

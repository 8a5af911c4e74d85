/*
 * Deletes a game's downloaded resources after the user confirms in a popup. The guards run in
 * order: an embedded unlocked game gets a cannot-remove popup, and a locked, inactive or
 * not-downloaded game is ignored. Then RemoveGamePopup asks for confirmation, and only a confirmed
 * answer unregisters machine statistics, deletes the resources and logs a manual delete_machine
 * analytics event. It implements the long-tap action interface and is also run for DeleteGame bus
 * requests.
 */
using System;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.Arena.Commands;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Games.API.Model;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Machines.Cleaner;
using BRITEVEX.Shared.Machines.Views;
using JetBrains.Annotations;
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.Analytics;

namespace BRITEVEX.Arena.Arena.Arena.DeleteGame
{
	public class DeleteGameResourcesWithConfirmationPopupCommand : IGameLongTapActionCommand
	{
		[UsedImplicitly]
		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("DeleteGameResourcesWithConfirmationPopupCommand");

		private readonly IUserInfoProvider _userInfoProvider;
		private readonly IUIFactory _uiFactory;
		private readonly IOverlayFactory _overlayFactory;
		private readonly MachinesStatistics _machinesStatistics;
		private readonly RenvatraAnalytics _renvatraAnalytics;
		private readonly RemoteResourceManagerStrategy _remoteResourceManagerStrategy;

		public DeleteGameResourcesWithConfirmationPopupCommand(IUserInfoProvider userInfoProvider, 
			IUIFactory uiFactory, 
			IOverlayFactory overlayFactory,
			MachinesStatistics machinesStatistics,
			RenvatraAnalytics renvatraAnalytics,
		    RemoteResourceManagerStrategy remoteResourceManagerStrategy)
		{
			_userInfoProvider = userInfoProvider;
			_uiFactory = uiFactory;
			_overlayFactory = overlayFactory;
			_machinesStatistics = machinesStatistics;
			_renvatraAnalytics = renvatraAnalytics;
		    _remoteResourceManagerStrategy = remoteResourceManagerStrategy;
		}

        /// <summary>
        /// Try to remove game
        /// 1) if game is embedded and unlocked - show popup and return 
        /// 2) if game is locked or neither active nor developer - do nothing
        /// 3) if game resources are not downloaded - do nothing
        /// 4) show remove confirmation popup
        /// 5) remove from statistics
        /// 6) delete resources
        /// </summary>    
        public async Task Execute(GameModel game, IControllerBase controllerBase)
        {
            Log.Trace(LogCategory.Machine | LogCategory.Application | LogCategory.Event, string.Format("Try to remove game {0}", game.GameId));

            // Unlocked is judged against the user's level at the time of the call.
            var userCanPlayGame = game.IsUnlocked(_userInfoProvider.UserLevel);
            // An embedded but locked game skips this popup and is stopped by the next check
            // instead.
            if (game.IsEmbedded && userCanPlayGame)
            {
                await controllerBase.CreateAndShowPopup<Unit, AbstractNode>(_overlayFactory, () => _uiFactory.CreateAndInitialize<CannotRemoveGamePopup>().WithGame(game.Name));
                return;
            }

            if (!userCanPlayGame || !game.IsActiveOrDeveloper)
            {
                return;
            }

            // This is checked after the level and active tests, so the download state is looked up
            // only for an eligible game.
            var downloaded = _remoteResourceManagerStrategy.IsDownloaded(game.ResourceId);
            if (!downloaded) return;

	        var isPopupConfirmRemove = await controllerBase.CreateAndShowPopup<bool, AbstractNode>(_overlayFactory, () => _uiFactory.CreateAndInitialize<RemoveGamePopup>().WithGame(game.Name));
            // Only a completed popup task with a true result confirms; a cancelled or faulted
            // task, or a false answer, leaves everything untouched.
            var removingConfirmed = isPopupConfirmRemove.IsCompleted && isPopupConfirmRemove.Result;
            if (!removingConfirmed) return;

            // Statistics go before the awaited delete, so a throwing Delete leaves the game
            // unregistered and skips the analytics event.
            _machinesStatistics.UnRegister(game.GameId);
            await _remoteResourceManagerStrategy.Delete(game);

            _renvatraAnalytics.LogEvent(_renvatraAnalytics.CreateEventBuilder(DeleteMachineEvents.DeleteMachineEvent(0, game.Name, DeleteMachineEvents.DeleteReasonWhy.Manually))
                .ApplyFunnel("delete_machine")
                .Build());
        }
    }
}

/*
 * Deletes a game's resources without asking the user. An embedded game is refused with a
 * cannot-remove popup and a false result. Any other game is dropped from machine statistics,
 * deleted through the resource strategy and reported to analytics, and the method returns true.
 * Unlike the confirmation-popup command, it takes an explicit view context for the popup and
 * checks embedding through EmbeddedGamesAssetsMap by resource id.
 */
using System;
using System.Threading.Tasks;
using JetBrains.Annotations;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Games.API.Model;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Machines.Cleaner;
using BRITEVEX.Shared.Machines.Views;
using BRITEVEX.Shared.StaticAssetsLoadingSettings;
using Evtero.Scene.V3;
using BRITEVEX.Analytics;
using BRITEVEX.RemoteResourcesExtensions.Contracts;

namespace BRITEVEX.Arena.Arena.Arena.DeleteGame
{
	public class DeleteGameResourcesCommand
	{
	    [UsedImplicitly] private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("DeleteGameResourcesCommand");

		private readonly MachinesStatistics _machinesStatistics;
		private readonly RenvatraAnalytics _renvatraAnalytics;
	    private readonly RemoteResourceManagerStrategy _remoteResourceManagerStrategy;
	    private readonly UIFactory _uiFactory;
	    private readonly IOverlayFactory _overlayFactory;
	    private readonly EmbeddedGamesAssetsMap _embeddedGamesAssetsMap;

	    public DeleteGameResourcesCommand(MachinesStatistics machinesStatistics, 
			RenvatraAnalytics renvatraAnalytics, 
	        RemoteResourceManagerStrategy remoteResourceManagerStrategy, 
	        UIFactory uiFactory, 
	        IOverlayFactory overlayFactory, 
	        EmbeddedGamesAssetsMap embeddedGamesAssetsMap)
		{
			_machinesStatistics = machinesStatistics;
			_renvatraAnalytics = renvatraAnalytics;
	        _remoteResourceManagerStrategy = remoteResourceManagerStrategy;
	        _uiFactory = uiFactory;
	        _overlayFactory = overlayFactory;
	        _embeddedGamesAssetsMap = embeddedGamesAssetsMap;
		}

        public async Task<bool> Execute(GameModel game, ControllerBase controller, IViewContext viewContext)
        {
            Log.Trace(LogCategory.Machine | LogCategory.Application | LogCategory.Event, string.Format("Try to remove game resource by id {0}", game.GameId));

            // Embedding is judged by whether the resource id is in the embedded assets map, not by
            // the game model's own flag.
            if (_embeddedGamesAssetsMap.IsExist(game.ResourceId))
            {
                Log.Trace(LogCategory.Machine | LogCategory.Application | LogCategory.Event, string.Format("Resources by id {0} couldn't be removed", game.ResourceId));

                // The popup is awaited, so false is returned only after the popup's task finishes.
                await controller.CreateAndShowPopup<Evtero.Unit, AbstractNode>(_overlayFactory, () => _uiFactory.CreateAndInitialize<CannotRemoveGamePopup>().WithGame(game.Name), viewContext);
                return false;
            }

            // Statistics are dropped before the awaited delete, so if Delete throws, the game is
            // already unregistered and no analytics event is logged.
            _machinesStatistics.UnRegister(game.GameId);
            await _remoteResourceManagerStrategy.Delete(game);

            _renvatraAnalytics.LogEvent(_renvatraAnalytics.CreateEventBuilder(DeleteMachineEvents.DeleteMachineEvent(0, game.Name, DeleteMachineEvents.DeleteReasonWhy.Manually))
                .ApplyFunnel("delete_machine")
                .Build());

            // True means the delete call returned without throwing; the result is not rechecked
            // here.
            return true;
        }
    }
}

/*
 * Runs one cleanup pass over the given games, in three steps that go through one statistics store
 * and one remote resource manager. The first step gives every downloaded game that has no usage
 * record a record stamped with the current UTC time. The second step deletes every downloaded game
 * that is locked and cannot be opened by pay-to-unlock. The third step deletes downloaded games
 * that have gone unused for the expiration period before the previous login, but keeps a minimum
 * number of removable games. Each deletion removes the game's usage record, deletes its resources
 * and logs an analytics event.
 */
using System;
using System.Linq;
using RemoteResources;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Shared.Machines.Cleaner
{
    public class MachinesCleaner
    {
        /// <summary>
        /// Holds one usage record per game; a game with no record is never picked by the expiry
        /// step.
        /// </summary>
        private readonly MachinesStatistics _machinesStatistics;
        private readonly IRemoteResourceManager<Int32, RemoteResource> _remoteResourceManager;
        private readonly MachinesCleanerSettings _machinesCleanerSettings;
        private readonly RenvatraAnalytics _analytics;
        private readonly AppSettings _appSettings;

        public MachinesCleaner(
            MachinesStatistics machinesStatistics, 
            IRemoteResourceManager<Int32, RemoteResource> remoteResourceManager,
            MachinesCleanerSettings machinesCleanerSettings,
            RenvatraAnalytics analytics,
            AppSettings appSettings)
        {
            _machinesStatistics = machinesStatistics;
            _remoteResourceManager = remoteResourceManager;
            _machinesCleanerSettings = machinesCleanerSettings;
            _analytics = analytics;
            _appSettings = appSettings;
        }

        /// <summary>
        /// The locked step runs before the expiry step, so a game deleted there has lost its record
        /// and is not seen again by the expiry step.
        /// </summary>
        public void RunCleaner(GameModel[] games)
        {
            RegisterAllUnregisterMachines(games);
            CleanupLockedMachines(games);
            CleanupExpiredMachines(games);
        }

        private void RegisterAllUnregisterMachines(GameModel[] games)
        {
            foreach (var game in games)
            {
                if (_machinesStatistics.IsRegistred(game.GameId) == false && _remoteResourceManager.IsDownloaded(game.GameId) == true)
                {
                    _machinesStatistics.Register(game.GameId);
                }
            }
        }

        private void CleanupExpiredMachines(GameModel[] games)
        {
            var current = DateTime.UtcNow;
            // Loads records only for the given games, drops any dated after now, and sorts them
            // oldest first.
            var machinesStatistics = _machinesStatistics.
                Get(games.Select(g => g.GameId).ToArray()).
                    Where(g => g.LastRunDate <= current).
                        OrderBy(sm => sm.LastRunDate).
                            ToList();
            if (machinesStatistics.Count > 0)
            {
                var stickyMachines = _machinesCleanerSettings.StickyMachines;
                // Builds the removable set: downloaded games that have a record and are not
                // embedded, paid, featured, locked or listed as sticky.
                var gamesForCleaning = games.
                    Where(g => 
                        machinesStatistics.Any(ms => ms.GameId == g.GameId) == true &&
                        g.IsEmbedded == false &&
                        g.IsUnlockedByPay == false &&
                        g.IsFeatured == false &&
                        g.IsLocked == false &&
                        stickyMachines.Any(sm => sm == g.GameId) == false &&
                        _remoteResourceManager.IsDownloaded(g.GameId) == true).
                    ToList();
                var lastMachines = machinesStatistics.LastOrDefault();
                if (lastMachines != null)
                {
                    var lastLoginDateTime = _appSettings.PreviousLoginDateTime;
                    // Picks removable games that were last run at least ExpirationPeriod before
                    // the previous login, oldest first with GameId as the tie-break, and maps each
                    // back to its GameModel.
                    var lastRunMachines = machinesStatistics.
                        Where(sm => sm.LastRunDate <= lastLoginDateTime && lastLoginDateTime - sm.LastRunDate >= _machinesCleanerSettings.ExpirationPeriod && gamesForCleaning.Any(gc => gc.GameId == sm.GameId)).
                            OrderBy(sm => sm.LastRunDate).
                                ThenBy(sm => sm.GameId).
                                    Select(sm => games.First(g => g.GameId == sm.GameId)).
                                        ToList();
                    var minAvailableMachines = _machinesCleanerSettings.MinAvailableMachines;
                    // maxDeleteCount is how many removable games would be left if every expired
                    // one were deleted.
                    var maxDeleteCount = gamesForCleaning.Count - lastRunMachines.Count;
                    // Example: 10 removable, 8 expired, minimum 5 leaves 2, which is below 5, so
                    // 10 − 5 = 5 of the oldest are deleted; with 3 expired, 7 would be left, so
                    // all 3 go. If fewer than the minimum are removable, the count is negative and
                    // nothing is deleted.
                    var deleteCount = maxDeleteCount < minAvailableMachines ? gamesForCleaning.Count - minAvailableMachines : lastRunMachines.Count;
                    for (int i = 0; i < deleteCount; i++)
                    {
                        DeleteMachine(lastRunMachines[i]);
                    }
                }
            }
        }

        private void CleanupLockedMachines(GameModel[] games)
        {
            foreach (var game in games)
            {
                if (game.IsLocked == true && game.CanBeOpenedByPayToUnlock == false && _remoteResourceManager.IsDownloaded(game.GameId) == true)
                {
                    DeleteMachine(game);
                }
            }
        }

        /// <summary>
        /// The record is removed before the resources are deleted, and the event carries the game's
        /// display name.
        /// </summary>
        private void DeleteMachine(GameModel game)
        {
            var gameId = game.GameId;
            _machinesStatistics.UnRegister(gameId);
            _remoteResourceManager.Delete(gameId);
            _analytics.LogEvent(() => new DeleteMachineEvent(TranFunnelId.Get(), 1, game.Name));
        }
    }
}

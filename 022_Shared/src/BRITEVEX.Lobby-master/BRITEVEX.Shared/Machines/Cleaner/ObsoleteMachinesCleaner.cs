/*
 * Deletes game archives in the remote resource storage directory that no current game model
 * references, and logs analytics around the run. RunCleaner logs a begin event and then compares
 * the names of files matching game*.zip against the resource file names of the given models. Each
 * unmatched file is deleted through the remote resource storage and logged as its own event. A
 * final event carries the deleted count. The overload that takes shared models converts them first
 * and follows the same path.
 */
using System.IO;
using System.Linq;
using Core.Storage;
using RemoteResources;
using BRITEVEX.Analytics;
using RenvatraAnalytics = BRITEVEX.Analytics.RenvatraAnalytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Games.API.Model;
using BRITEVEX.RemoteResourcesExtensions;
using Linq.Extras;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.Events;

namespace BRITEVEX.Shared.Machines.Cleaner
{
    public class ObsoleteMachinesCleaner
    {
        private readonly RenvatraAnalytics _analytics;
        private readonly IRemoteResourceStorage<ResourceFileDescription> _remoteResourcesStorage;
        private readonly IDirectory _remoteResourceStorageDirectory;
        /// <summary>
        /// Never reset, so the end event reports the total deleted across all runs on this
        /// instance.
        /// </summary>
        private int _deletedMachinesCount;

        public ObsoleteMachinesCleaner(IDirectory remoteResourcesStorageDirectory, IRemoteResourceStorage<ResourceFileDescription> remoteResourcesStorage, RenvatraAnalytics analytics)
        {
            _analytics = analytics;
            _remoteResourcesStorage = remoteResourcesStorage;
            _remoteResourceStorageDirectory = remoteResourcesStorageDirectory;
        }

        public void RunCleaner(GameModel[] games)
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(ES.Event("DELETE_MACHINE_BEGIN")).ApplyFunnel("delete_machine").Build());
            CleanupAdventuresMachines(games);
            _analytics.LogEvent(_analytics.CreateEventBuilder(DeleteMachineEvents.DeleteMachineEndEvent(_deletedMachinesCount)).ApplyFunnel("delete_machine").Build());
        }

        public void RunCleaner(BRITEVEX.Shared.Common.Model.GameModel[] games)
        {
            // Converts each shared model with GameModel.From, then runs the same cleanup.
            RunCleaner(games.Select(GameModel.From).ToArray());
        }

        private void CleanupAdventuresMachines(GameModel[] games)
        {
            // Matching is by file name only, so a model whose ResourceFile is "content/game12.zip"
            // keeps a stored game12.zip.
            var modelsHash = games.Select(g => Path.GetFileName(g.ResourceFile)).ToHashSet();
            var remote = _remoteResourceStorageDirectory.GetFiles("game*.zip").Select(x => Path.GetFileName(x.Path));
            foreach (var file in remote)
            {
                if (!modelsHash.Contains(file))
                {
                    // DeleteFile is given the bare file name, not the directory path.
                    _remoteResourcesStorage.DeleteFile(file);
                    _analytics.LogEvent(_analytics.CreateEventBuilder(DeleteMachineEvents.DeleteMachineEvent(1, file, DeleteMachineEvents.DeleteReasonWhy.Obsolete)).ApplyFunnel("delete_machine").Build());
                    _deletedMachinesCount++;
                }
            }
        }
    }
}

/*
 * Fetches set configurations for the sets named in an unlock message and stores them, skipping any
 * message id that has already loaded. Loads in flight are kept in _loadingMap by message id, so a
 * repeat request for the same id gets the running task. Finished ids are recorded in the storage's
 * LoadedMessages and skipped later. WhenAllLoaded and HasLoadingInProgress read the same map,
 * which lets the loading screen wait for or check on loads started elsewhere.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using global::Evtero;
using SF.Service.Injection.Attributes;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.SlotoCardsV2.API.GetSetsConfig;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Storage;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Model;
using XLog;
using XLog.Interface;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Loader
{
    internal class UnlockShinySetsInfoLoader : IUnlockShinySetsInfoLoader
    {
        private static readonly ILogger Log = LogManager.Default.GetLogger(nameof(UnlockShinySetsInfoLoader));
        
        private readonly IUnlockShinySetsLoadingStorage _unlockShinySetsStorage;
        private readonly GenericCommandProxy _commandProxy;

        /// <summary>
        /// LoadSetsInfoInternal removes each entry when its load ends, whether by success, null
        /// result or exception.
        /// </summary>
        private ConcurrentDictionary<string, Task<Unit>> _loadingMap = new ConcurrentDictionary<string, Task<Unit>>();

        public UnlockShinySetsInfoLoader(IUnlockShinySetsLoadingStorage unlockShinySetsStorage, GenericCommandProxy commandProxy)
        {
            _unlockShinySetsStorage = unlockShinySetsStorage;
            _commandProxy = commandProxy;
        }

        public Task<Unit> LoadSetsInfo(UnlockShinySetsMessage message)
        {
            if (message == null)
            {
                Log.Error("Received message with wrong data");
                return Task.FromResult(Unit.Nothing);
            }

            var messageId = message.MessageId;
            if (_unlockShinySetsStorage.LoadedMessages.Contains(messageId))
            {
                Log.Info("Received message already loaded");
                return Task.FromResult(Unit.Nothing);
            }

            // A running or finished entry is reused; a faulted or canceled one falls through, and
            // a new load replaces it.
            if (_loadingMap.TryGetValue(messageId, out var task))
            {
                if (!task.IsFaulted && !task.IsCanceled)
                {
                    return task;
                }
            }

            task = LoadSetsInfoInternal(message);
            // If the load finished synchronously, its TryRemove has already run. Storing the task
            // now would leave an entry that never goes away and keep HasLoadingInProgress true.
            if (!task.IsCompleted)
            {
                _loadingMap[messageId] = task;
            }

            return task;
        }

        public async Task<Unit> WhenAllLoaded()
        {
            // Values is a snapshot, so loads added after this call are not awaited.
            var all = _loadingMap.Values;
            if (all.Count > 0)
            {
                await Task.WhenAll(all);
            }
            
            return Unit.Nothing;
        }

        public bool HasLoadingInProgress()
        {
            return _loadingMap.Count > 0;
        }

        public bool HasLoadedSets()
        {
            return _unlockShinySetsStorage.SetsInfos.Count > 0;
        }

        private async Task<Unit> LoadSetsInfoInternal(UnlockShinySetsMessage message)
        {
            try
            {
                var setsIds = message.UnlockedShinySets.Select(x => x.ShinySetId).ToArray();
                // For example, sets 3 and 7 in album 12 request the "specific" configs for ids [3,
                // 7] of album 12.
                var parameters = new GetSetsConfigParameters("specific", message.ShinyAlbumId, setsIds);
                var res = await _commandProxy.Execute<GetSetsConfigResult, GetSetsConfigParameters>("SM.SlotoCardsV2", "GetSetConfigsEvent", parameters);
                // A null result leaves the message unmarked, so a later LoadSetsInfo with the same
                // id tries again.
                if (res == null)
                {
                    Log.Warn("SetConfigs were not loaded.");
                    _loadingMap.TryRemove(message.MessageId, out var _);
                    return Unit.Nothing;
                }

                _unlockShinySetsStorage.SetsInfos.AddRange(res.SetsConfigs);

                var messageId = message.MessageId;
                _unlockShinySetsStorage.LoadedMessages.Add(messageId);

                _loadingMap.TryRemove(messageId, out var _);
            }
            catch (System.Exception ex)
            {
                Log.Error("Failed load sets info:  ", ex);
                _loadingMap.TryRemove(message.MessageId, out var _);
            }

            return Unit.Nothing;
        }
    }
}

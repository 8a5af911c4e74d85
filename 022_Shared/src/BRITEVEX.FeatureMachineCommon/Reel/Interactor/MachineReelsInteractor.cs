/*
 * Answers reel questions from stored game state: the symbol names on each reel, each reel's stop
 * position from the reel results, and the reel icon sprites. The reel count is fixed at three.
 * ConfigureStop must run before GetLoopItemsCountBeforeStop returns staggered values; until then
 * every reel reports zero.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Evtero.Sprite;
using SYDENOR.Common.Model;
using BRITEVEX.FeatureMachineCommon.Common.Storage;
using XLog;

namespace BRITEVEX.FeatureMachineCommon.Reel.Interactor
{
    public class MachineReelsInteractor : IMachineReelsInteractor
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(MachineReelsInteractor));

        private const int ReelsCount = 3;
        private const int ItemsCountPerRound = 5;

        private readonly IDynamicAssetsStorage _dynamicAssetsStorage;
        private readonly IGameStateStorage _gameStateStorage;

        /// <summary>
        /// One entry per reel, filled by ConfigureStop; reading an index outside 0..2 throws.
        /// </summary>
        private int[] _itemsCountBeforeStop = new int[ReelsCount];

        public MachineReelsInteractor(IGameStateStorage gameStateStorage, IDynamicAssetsStorage dynamicAssetsStorage)
        {
            _dynamicAssetsStorage = dynamicAssetsStorage;
            _gameStateStorage = gameStateStorage;
        }

        public int GetReelsCount()
        {
            return ReelsCount;
        }

        [CanBeNull]
        public string[] GetReelItems(int reelIndex)
        {
            if ((_gameStateStorage.MachineState == null) ||
                (_gameStateStorage.MachineState.Reels == null))
            {
                Log.Error($@"Missing Ace Machine configuration.");
                return null;
            }
            if (reelIndex >= _gameStateStorage.MachineState.Reels.Count)
            {
                Log.Error($@"Missing reel {reelIndex} configuration.");
                return null;
            }

            // Copies the icon names into a new array, so changes to it do not touch the stored
            // machine state.
            return _gameStateStorage.MachineState.Reels[reelIndex].Icons.ToArray();
        }

        public Dictionary<string, SpriteFrameSheet> GetReelIcons()
        {
            // Builds a new dictionary, so callers can change it without affecting the storage's
            // collection.
            return _dynamicAssetsStorage.ReelIcons
                .ToDictionary(x => x.Key, y => y.Value);
        }

        public bool ShouldAnticipate(int reelIndex)
        {
            return false;
        }

        public int GetStopPosition(int reelIndex)
        {
            if ((_gameStateStorage.ReelResults == null) ||
                (reelIndex >= _gameStateStorage.ReelResults.Count))
            {
                Log.Error($@"Missing reel {reelIndex} result.");
                // -1 equals MachineReelEngine's EmptyPosition. Passed to SetResult, it makes the
                // engine skip its stop layout.
                return -1;
            }

            return _gameStateStorage.ReelResults[reelIndex].Position;
        }

        public int GetLoopItemsCountBeforeStop(int reelIndex)
        {
            return _itemsCountBeforeStop[reelIndex];
        }

        public void ConfigureStop()
        {
            for (var i = 0; i < ReelsCount; i++)
            {
                // Staggers the reels by one round each: reel 0 gets 0, reel 1 gets 5 and reel 2
                // gets 10. Fed to MachineReelEngine's rounding, these become 5, 10 and 15 items
                // before the stop items.
                _itemsCountBeforeStop[i] = ItemsCountPerRound * i;
            }
        }
    }
}

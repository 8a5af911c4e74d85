/*
 * Per-reel queries: reel count, items, anticipation, stop position, and the loop item count before
 * stopping. It also provides the shared icon map and a step that configures the stop.
 */
using System.Collections.Generic;
using Evtero.Sprite;

namespace BRITEVEX.FeatureMachineCommon.Reel.Interactor {
    public interface IMachineReelsInteractor {
        int GetReelsCount();
        string[] GetReelItems(int reelIndex);
        Dictionary<string, SpriteFrameSheet> GetReelIcons();
        bool ShouldAnticipate(int reelIndex);
        int GetStopPosition(int reelIndex);
        int GetLoopItemsCountBeforeStop(int reelIndex);
        void ConfigureStop();
    }
}

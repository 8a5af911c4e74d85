/*
 * Reads reel configuration for fake reels: reel set shape and count, symbol strips per mode, the
 * start view, and id lists by symbol role. Sources come back read-only, except the start view,
 * which is a mutable List<List<int>>.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig
{
    public interface IReelsConfigProvider
    {
        int[] GetSpinModesFromConfig(ReelsModeType reelsModeType);

        int GetReelSetCount();

        ViewReelsSize GetReelSetSize();

        IReadOnlyList<IReadOnlyList<int>> GetReelSetSource(ReelsAndSpinModeType reelsType);

        List<List<int>> GetStartViewReelsSource();

        IReadOnlyList<int> GetWildSource();

        IReadOnlyList<int> GetScatterSource();

        IReadOnlyList<int> GetBonusSource();

        IReadOnlyList<MultiCellsSymbol> GetMultiCellsSymbolSource();

        IReadOnlyList<int> GetReplacementSource(ReelsModeType reelsType);
    }
}

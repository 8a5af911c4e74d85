/*
 * Per-machine configuration: the machine id and name formats for asset ids, win icons and info
 * pages, along with the info page count. It also names the jackpot, wild, coin-size, gold card and
 * generic coin prize icons. Lists cover coin icons and the SKUs for big items and item order on
 * the winning screen.
 */
using System.Collections.Generic;
using SYDENOR.Common.Model;

namespace BRITEVEX.FeatureMachineCommon.Common.Interactor {
    public interface IMachineConfig {
        string AssetIdNameFormat { get; }
        string MachineId { get; }
        string WinIconAssetNameFormat { get; }
        int InfoPageCount { get; }
        string InfoPageAssetNameFormat { get; }
        string JackpotIconName { get; }
        string WildIconName { get; }
        string SmallCoinIconName { get; }
        string MediumCoinIconName { get; }
        string BigCoinIconName { get; }
        string GoldCardIconName { get; }
        string GenericCoinPrizeIconName { get; }
        IReadOnlyList<string> CoinIcons { get; }
        IReadOnlyList<SkuId> WinningScreenBigItems { get; }
        IReadOnlyList<SkuId> WinningScreenItemsOrder { get; }
    }
}

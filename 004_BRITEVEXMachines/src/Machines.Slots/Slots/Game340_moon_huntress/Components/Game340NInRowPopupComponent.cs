/*
 * Builds the "N in a row" popup for wins covering at least six icons. GetMatchedWinLines keeps
 * only lines with six or more icons and a positive win, ordered from the highest win down.
 * GetIconId picks the line whose first non-wild drawn icon matches the base id, and it records
 * that line's icon count in _iconsCount. CreatePopup then shows that count, so GetIconId must run
 * before CreatePopup. The super symbol is reported as the scatter.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using SYDENOR.Common.Controllers;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI.Popups.FiveInRow;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Controllers;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Games.Game340
{
    internal class MoonHuntressNInRowPopupComponent : SymbolsIconNInRowPopupComponent
    {
        /// <summary>
        /// Example: a line with 5 icons never qualifies, and a line with 6 icons and a win of 0 is
        /// excluded as well.
        /// </summary>
        private const int MinIconsForPopup = 6;

        private readonly UIFactory _uiFactory;

        /// <summary>
        /// Set in GetIconId and read in CreatePopup for the title count.
        /// </summary>
        private int _iconsCount;

        public MoonHuntressNInRowPopupComponent(
            UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory)
            : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
            this._uiFactory = uiFactory;
        }

        protected override FiveInRowPopup CreatePopup(IconsSceneObject iconSprite)
        {
            return this._uiFactory.CreateAndInitialize<FiveInRowPopup>()
                                  .WithIcon(iconSprite, true)
                                  .WithCountInTitle(this._iconsCount);
        }

        protected override int GetIconId(IEnumerable<Line> winLines, SpinResponseEx response)
        {
            // The enumerable is materialized once because it is read both by the base call and by
            // the search below.
            var list = winLines.ToList();
            int id = base.GetIconId(list, response);

            // Wild icons are removed before the first drawn id is compared, so a line that starts
            // with wilds still matches its paying symbol.
            var win = list.First(l => this.ToIconDrawIds(response, l).Except(this.Params.WildIcons).FirstOrDefault() == id);

            this._iconsCount = win?.IconsIndexes.Count ?? this.GameEnvironment.ReelConfig.ReelCount;

            // A super-symbol win is displayed with the scatter's id.
            return id == Params.SuperSymbolId ? Params.ScatterId : id;
        }

        protected override List<Line> GetMatchedWinLines(SpinResponseEx response)
        {
            // Sorting by WinAmount in descending order puts the biggest qualifying win first.
            return response.WinLines.Where(p =>
                                               p.IconsIndexes.Count >= MinIconsForPopup && p.WinAmount > 0)
                                               .OrderByDescending(p => p.WinAmount)
                                               .ToList();
        }
    }
}

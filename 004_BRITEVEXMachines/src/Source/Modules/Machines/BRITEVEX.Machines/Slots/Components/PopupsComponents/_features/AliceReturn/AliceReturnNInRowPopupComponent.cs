/*
 * Picks the symbol for an N-in-a-row popup from a spin's win lines. Only paying lines with at
 * least six icons are kept, sorted by win with the largest first. GetIconId takes the base class's
 * chosen id and finds the matching line. It stores that line's icon count in _iconsCount, and
 * CreatePopup puts that count in the popup title. CreatePopup shows whatever count GetIconId last
 * stored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI.Popups.FiveInRow;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnNInRowPopupComponent : SymbolsIconNInRowPopupComponent
    {
        /// <summary>
        /// GetMatchedWinLines drops lines with fewer icons than this, so a five-icon line never
        /// reaches the popup.
        /// </summary>
        private const int MinIconsForPopup = 6;

        private readonly UIFactory _uiFactory;
        /// <summary>
        /// Written by GetIconId and read by CreatePopup, so it holds the last computed count
        /// between those calls.
        /// </summary>
        private int _iconsCount;


        public AliceReturnNInRowPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory) : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
            _uiFactory = uiFactory;
        }


        protected override Task ShowPopup(SpinResponseEx current, int iconId)
        {
            // Icon ids 14 and 1 get an already completed task and no popup; any other id goes
            // through the base flow.
            return (iconId == 14 || iconId == 1) ? Task.FromResult(true) : base.ShowPopup(current, iconId);
        }

        protected override FiveInRowPopup CreatePopup(ReelsEngine.ReelsSceneObjects.IconsSceneObject iconSprite)
        {
            return _uiFactory.CreateAndInitialize<FiveInRowPopup>()
                             .WithIcon(iconSprite, true)
                             .WithCountInTitle(_iconsCount);
        }

        protected override int GetIconId(IEnumerable<Line> winLines, SpinResponseEx response)
        {
            // The lines are materialised once so the base call and the search below go over the
            // same list.
            var lines = winLines.ToList();
            var id = base.GetIconId(lines, response);
            // Wild icons are removed before taking the first drawn id, so a line that starts with
            // wilds still matches its paying symbol.
            var line = lines.FirstOrDefault(l => ToIconDrawIds(response, l).Except(Params.WildIcons).FirstOrDefault() == id);

            // A matched line with 7 icon indexes gives a count of 7. With no match, the count
            // falls back to the number of reels.
            _iconsCount = line != null ? line.IconsIndexes.Count : GameEnvironment.ReelConfig.ReelCount;

            return id;
        }

        protected override List<Line> GetMatchedWinLines(SpinResponseEx response)
        {
            return response.WinLines
                           .Where(p => p.IconsIndexes.Count >= MinIconsForPopup && p.WinAmount > 0)
                           .OrderByDescending(p => p.WinAmount)
                           .ToList();
        }
    }
}

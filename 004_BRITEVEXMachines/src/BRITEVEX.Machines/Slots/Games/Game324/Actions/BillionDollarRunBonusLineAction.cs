/*
 * Shows the win lines during bonus play in game 324. The double-icon positions are cached in the
 * constructor and reused when the lines are colored. Before coloring, the action drops zero-pay
 * lines that start with a more-free-spins icon, so those lines are not painted like paying lines.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;

namespace BRITEVEX.Machines.Slots.Games.Game324.Actions
{
    internal class BillionDollarRunBonusLineAction : BonusNoWinLineAction
    {
        private List<List<int>> _viewReels;
        private readonly List<int> _wildIcons;
        private List<int> _doubleIconsInWinLines;

        public BillionDollarRunBonusLineAction(ReelsEngine.ReelEngine engine,
            List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer,
            ISpinConfig config, FastString animation, List<int> wildIcons, List<int> doubleIcons, BaseSoundSceneObject sound) 
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, sound)
        {
            _viewReels = viewReels;
            _wildIcons = wildIcons;
            // Computed once from the base's WinLines, which is already set when this body runs,
            // and materialized so coloring does not repeat the helper's work.
            _doubleIconsInWinLines = BillionDollarRunLineUtils.GetDoubleIcons(engine.ReelConfig.ReelCount, viewReels, WinLines, doubleIcons, wildIcons).ToList();
        }

        protected override IEnumerable<ColoringLine> GetColoringLines()
        {
            // A line is left out only when it pays below double.Epsilon, has at least one icon,
            // and its first icon's drawable id is in MoreFreeSpinsIcons. The Count check guards
            // the [0] access. For example, a zero-pay line that starts with such an icon is
            // skipped, while the same line paying 5 is kept.
            var linesExceptMfs = WinLines.Where(l => !(l.WinAmount < double.Epsilon && l.IconsIndexes.Count > 0 && BillionDollarRunLineUtils.MoreFreeSpinsIcons.Contains(ToDrawableId(l.IconsIndexes[0]))));
            return BillionDollarRunLineUtils.GetColoringLines(Engine, LineModel, _viewReels, linesExceptMfs, _doubleIconsInWinLines, _wildIcons);
        }
    }
}

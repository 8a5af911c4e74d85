/*
 * Plays the scatter win-line presentation for game 324. The constructor derives three views of the
 * win lines: the double-icon positions, the lines other than zero-pay more-free-spins lines, and
 * the zero-pay scatter lines. Coloring uses the filtered lines. The single-line sound and blink
 * step runs only when at least one zero-pay scatter line exists.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;

namespace BRITEVEX.Machines.Slots.Games.Game324.Actions
{
    internal class BillionDollarRunScatterLineAction : ScatterLineAction
    {
        private readonly List<List<int>> _viewReels;
        private readonly List<int> _wildIcons;
        private List<int> _doubleIconsInWinLines;
        private IEnumerable<Line> _linesExceptAdditionalSpins;
        private IEnumerable<Line> _scatterLines;

        public BillionDollarRunScatterLineAction(ReelsEngine.ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, BaseSoundSceneObject winLinesSound, BaseSoundSceneObject spinSound,
            IEnumerable<int> scatterIcons, List<int> wildIcons, List<int> doubleIcons) : base(engine, viewReels, winLines, lineModel, lineRenderer,
            config, animation, winLinesSound, spinSound, scatterIcons)
        {
            _viewReels = viewReels;
            _wildIcons = wildIcons;
            // Materialized once, so coloring always works from the positions found at
            // construction.
            _doubleIconsInWinLines = BillionDollarRunLineUtils.GetDoubleIcons(engine.ReelConfig.ReelCount, viewReels, WinLines, doubleIcons, wildIcons).ToList();
            // Drops lines that pay below double.Epsilon, have at least one icon, and start with a
            // more-free-spins icon. This is a deferred Where query, so it is evaluated each time
            // it is enumerated.
            _linesExceptAdditionalSpins = WinLines.Where(l => !(l.WinAmount < double.Epsilon && l.IconsIndexes.Count > 0 && BillionDollarRunLineUtils.MoreFreeSpinsIcons.Contains(ToDrawableId(l.IconsIndexes[0]))));
            // Keeps zero-pay lines whose first icon is a scatter icon. Both the Count check here
            // and the one above guard the [0] access on lines with no icons.
            _scatterLines = WinLines.Where(l => l.WinAmount < double.Epsilon && l.IconsIndexes.Count > 0 && ScatterIcons.Contains(ToDrawableId(l.IconsIndexes[0])));
        }

        protected override AbstractIntervalAction CreateSingleLineSoundBlinkAction(AnimationLinesDataItem animationItem)
        {
            // With no zero-pay scatter line, the single-line sound and blink step becomes an
            // EmptyAction instead of the base's action.
            if (!_scatterLines.Any())
            {
                return new EmptyAction();
            }

            return base.CreateSingleLineSoundBlinkAction(animationItem);
        }

        protected override IEnumerable<ColoringLine> GetColoringLines()
        {
            // Colors only the lines left after removing the more-free-spins lines.
            return BillionDollarRunLineUtils.GetColoringLines(Engine, LineModel, _viewReels, _linesExceptAdditionalSpins, _doubleIconsInWinLines, _wildIcons);
        }
    }
}

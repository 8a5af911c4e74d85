/*
 * Shows the win lines for auto-spins in game 324 and hands line coloring to
 * BillionDollarRunLineUtils. The constructor computes the double-icon positions once, from the
 * reel count, the visible reels, the win lines, the double icons and the wild icons.
 * GetColoringLines later passes that cached list to the shared helper, together with the stored
 * reels and wilds.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Scene;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;

namespace BRITEVEX.Machines.Slots.Games.Game324.Actions
{
    internal class BillionDollarRunAutoSpinAction : AutoSpinNoWinLineAction
    {
        private readonly List<List<int>> _viewReels;
        private readonly List<int> _wildIcons;
        private List<int> _doubleIconsInWinLines;

        public BillionDollarRunAutoSpinAction(ReelsEngine.ReelEngine engine, List<List<int>> viewReels,
            IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, List<int> wildIcons, List<int> doubleIcons,
            BaseSoundSceneObject winSound, BaseSoundSceneObject fsSound) 
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, winSound, fsSound)
        {
            _viewReels = viewReels;
            _wildIcons = wildIcons;
            // Reads the base's WinLines property, because the base constructor has already run and
            // set it. ToList enumerates the helper's sequence a single time, so every later
            // coloring pass reuses the same positions.
            _doubleIconsInWinLines = BillionDollarRunLineUtils.GetDoubleIcons(engine.ReelConfig.ReelCount, viewReels, WinLines, doubleIcons, wildIcons).ToList();
        }

        protected override IEnumerable<ColoringLine> GetColoringLines()
        {
            // Colors every win line, not a filtered subset as the bonus action does.
            return BillionDollarRunLineUtils.GetColoringLines(Engine, LineModel, _viewReels, WinLines, _doubleIconsInWinLines, _wildIcons);
        }
    }
}

/*
 * Builds the free-spin win presentation for one spin. With no win lines it only waits for the
 * configured no-win delay. Otherwise it lowers the free-spin sound and plays the win sound while
 * the winning lines blink. Then it stops the win sound and plays the free-spin sound again. The
 * blink action receives an animation item that lists every wild icon lying on any winning line,
 * plus the coloring lines derived from the win lines and view reels.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

namespace BRITEVEX.Machines.Slots.Games.Game316
{
    internal class PrinceEclipseFreeSpinLineAction : BaseAnimWinLineAction
    {
        private readonly List<List<int>> _viewReels;
        private readonly ILineModel _lineModel;
        private readonly FastString _animation;
        private readonly BaseSoundSceneObject _fsSound;
        private IEnumerable<int> _wildIcons;

        public PrinceEclipseFreeSpinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines,
            ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, IEnumerable<int> wildIcons,
            BaseSoundSceneObject winSound, BaseSoundSceneObject fsSound)
            : base(engine, winLines, viewReels, lineModel, lineRenderer, config, winSound, animation)
        {
            _viewReels = viewReels;
            _lineModel = lineModel;
            _animation = animation;
            _wildIcons = wildIcons;
            _fsSound = fsSound;
        }

        protected override AbstractIntervalAction Build()
        {
            if (WinLines.Length == 0)
                return new DelayAction(Config.NoWinDelay); 
            // The order matters: the free-spin sound is lowered before the win sound starts, and
            // it is resumed only after the blink finishes and the win sound stops.
            return new SequenceAction(
                new LowSoundAction(_fsSound),
                new PlaySoundAction(WinSound),
                new SingleLineBlinkAction(Engine, WinLines, _lineModel, LineRenderer, Config,
                    _animation, CollectItem(_viewReels)),
                new StopSoundAction(WinSound),
                new PlaySoundAction(_fsSound)
            );
        }

        protected override IEnumerable<ColoringLine> GetColoringLines()
        {
            return NoWinLinesUtils.GetColoringLines(WinLines, _viewReels, Engine, LineModel);
        }

        protected virtual AnimationLinesDataItem CollectItem(List<List<int>> viewReels)
        {
            // Cells shared by several lines are kept once, so a wild that sits on two winning
            // lines is added to the batch only once.
            List<int> indexes = WinLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();
            AnimationLinesDataItem animationLines = new AnimationLinesDataItem();
            int reelsCount = Engine.ReelConfig.ReelCount;
            foreach (int index in indexes)
            {
                // Cell indexes run row by row: with 5 reels, index 7 gives reel 2, row 1, which is
                // looked up as viewReels[2][1].
                int reel = index % reelsCount;
                int row = index / reelsCount;
                int icon = viewReels[reel][row];
                if (_wildIcons.Contains(icon))
                    animationLines.IconsBatch.Add(new IconIndex(reel, row, icon, true));
            }
            animationLines.LinesBatch.AddRange(GetColoringLines());
            return animationLines;
        }
    }
}

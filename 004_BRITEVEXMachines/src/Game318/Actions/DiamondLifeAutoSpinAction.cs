/*
 * Three line-animation actions for Diamond Life, covering auto spins, the start of free spins and
 * free spins. When there are no win lines, the auto-spin and free-spin builders return only a
 * delay of Config.NoWinDelay. Otherwise they pause the free-spin sound, stop the win sound, play
 * it again and then blink all coloured lines together. The begin-free-spin action keeps the base
 * build and only changes how one line's blink is made.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Views.Actions;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Game318.Actions
{
    class DiamondLifeAutoSpinAction : AutoSpinNoWinLineAction
    {
        /// <summary>
        /// The same object is also handed to the base constructor; this copy is what Build pauses.
        /// </summary>
        private readonly BaseSoundSceneObject _fsSound;

        public DiamondLifeAutoSpinAction(ReelsEngine.ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, BaseSoundSceneObject winSound, BaseSoundSceneObject fsSound) : base(engine, viewReels, winLines, lineModel, lineRenderer, config, winSound, fsSound)
        {
            _fsSound = fsSound;
        }

        protected override AbstractIntervalAction Build()
        {
            if (WinLines.Length == 0)
            {
                // A spin with no wins changes no sounds and only waits for the configured delay.
                return new DelayAction(Config.NoWinDelay);
            }
            else
            {
                // The free-spin sound is paused before the win sound starts, so the two don't
                // overlap. Stopping the win sound before playing it keeps a previous run of it
                // from continuing underneath.
                return new SequenceAction(
                            new PauseSoundAction(_fsSound),
                            new StopSoundAction(WinSound),
                            new PlaySoundAction(WinSound),
                            new AutoSpinAllLinesBlinkAction(Engine, GetColoringLines(), LineRenderer, Config, true)
                        );
            }
        }
    }

    class DiamondLifeBeginFreeSpinLineAction : BeginFreeSpinNoWinLineAction
    {
        public DiamondLifeBeginFreeSpinLineAction(ReelsEngine.ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, BaseSoundSceneObject winLinesSound, BaseSoundSceneObject spinSound, IEnumerable<int> scatterIcons) : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
        {

        }

        protected override AbstractIntervalAction CreateSingleLineSoundBlinkAction(ReelsEngine.BaseGame.AnimationLinesDataItem animationItem)
        {
            // Each single-line blink gets an empty wild-icon array and the fixed animation name
            // "anim0", whatever animationItem describes.
            return new SingleLineSoundBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config, Animation, animationItem, new int[0], singleAnimName: "anim0");
        }
    }

    class DiamondLifeFreeSpinLineAction : FreeSpinNoWinLineAction
    {
        private readonly BaseSoundSceneObject _fsSound;

        public DiamondLifeFreeSpinLineAction(ReelsEngine.ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, BaseSoundSceneObject winSound, BaseSoundSceneObject fsSound) : base(engine, viewReels, winLines, lineModel, lineRenderer, config, winSound, fsSound)
        {
            _fsSound = fsSound;
        }

        protected override AbstractIntervalAction Build()
        {
            // Same empty-case rule as the auto-spin build: only the no-win delay.
            if (WinLines.Length == 0)
            {
                return new DelayAction(Config.NoWinDelay);
            }
            else
            {
                var cLines = GetColoringLines();
                // Same order as the auto-spin sequence, but it blinks with AllLinesBlinkAction and
                // takes coloured lines without the extra flag.
                return new SequenceAction(
                            new PauseSoundAction(_fsSound),
                            new StopSoundAction(WinSound),
                            new PlaySoundAction(WinSound),
                            new AllLinesBlinkAction(Engine, cLines, LineRenderer, Config)
                        );
            }
        }
    }
}

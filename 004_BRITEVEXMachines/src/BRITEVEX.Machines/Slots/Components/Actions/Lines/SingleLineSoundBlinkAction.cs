/*
 * Adds an icon sound to the single-line blink. The constructor picks the sound of the first
 * non-wild icon in the animation batch. Build plays that sound, runs either the line animation or
 * a supplied replacement action, and then stops the sound.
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
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    class SingleLineSoundBlinkAction : SingleLineBlinkAction
    {
        private readonly AbstractIntervalAction _noSoundAction;
        private readonly BaseSoundSceneObject _sound;

        public SingleLineSoundBlinkAction(ReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config,
            FastString animation, AnimationLinesDataItem animationData, IEnumerable<int> wildIcons, FastString singleAnimName = null)
            : base(engine, winLines, lineModel, lineRenderer, config, animation, animationData, singleAnimName)
        {
            // With an empty batch, no sound is looked up and _sound stays null.
            if (animationData.IconsBatch.Count > 0)
            {
                // Wild icons are removed and duplicates dropped. If every batch icon is wild, the
                // first batch icon's index is used instead. Example: batch indices 7, 2 with wild
                // icon 7 give 2.
                var icons = animationData.IconsBatch.Select(p => p.DrawableIndex).Except(wildIcons).ToList();
                var iconIndex = icons.Count > 0 ? icons[0] : animationData.IconsBatch[0].DrawableIndex;

                _sound = engine.IconModel.GetIconSound(iconIndex);
            }
        }

        /// <summary>
        /// Passes null for the line model, renderer, config and animation. It stores noSoundAction,
        /// which runs between play and stop in place of Create.
        /// </summary>
        public SingleLineSoundBlinkAction(ReelEngine engine, IEnumerable<Line> winLines, AnimationLinesDataItem animationData, IEnumerable<int> wildIcons, AbstractIntervalAction noSoundAction)
            : this(engine, winLines, null, null, null, null, animationData, wildIcons)
        {
            _noSoundAction = noSoundAction;
        }

        protected override AbstractIntervalAction Build()
        {
            // The sound starts before the animation and is stopped only after the middle action
            // finishes.
            return new SequenceAction(
                new PlaySoundAction(_sound),
                _noSoundAction ?? Create(),
                new StopSoundAction(_sound));
        }
    }
}

/*
 * Base for win-line actions that play a named animation on stopped reel icons. It keeps the
 * animation name and the visible icon grid. Its start and stop actions look up the stopped entity
 * only when they run. ToDrawableId converts a row-major cell index into the icon value at that
 * cell.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    abstract class BaseAnimWinLineAction : BaseWinLineAction
    {
        /// <summary>
        /// Name of entity animation to play
        /// </summary>
        protected FastString Animation { get; private set; }
        
        /// <summary>
        /// Visible icons indexed [reel][row]; null when the shorter constructor is used.
        /// </summary>
        protected List<List<int>> ViewReels { get; private set; }

        protected BaseAnimWinLineAction(ReelEngine engine, IEnumerable<Line> winLines, List<List<int>> viewReels, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, BaseSoundSceneObject winSound, FastString animation)
            : base(engine, winLines, lineModel, lineRenderer, config, winSound)
        {
            Animation = animation;
            ViewReels = viewReels;
        }

        /// <summary>
        /// Leaves ViewReels and the win sound null, so subclasses built this way cannot use
        /// ToDrawableId.
        /// </summary>
        protected BaseAnimWinLineAction(ReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation)
            : this(engine, winLines, null, lineModel, lineRenderer, config, null, animation)
        {
            
        }

        /// <summary>
        /// The entity is looked up when the action runs, so it is whatever is stopped at that cell
        /// then.
        /// </summary>
        protected AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex)
        {
            return new FuncAction(() =>
            {
                var entity = Engine.GetStopedEntity(reelIndex, lineIndex);
                Engine.StartAnimation(entity, Animation);
            });
        }

        protected AbstractIntervalAction StopAnimationOnIcon(int reelIndex, int lineIndex)
        {
            return new FuncAction(() =>
            {
                var entity = Engine.GetStopedEntity(reelIndex, lineIndex);
                Engine.StopAnimation(entity, Animation);
            });
        }

        /// <summary>
        /// Row-major index: with 5 reels, index 13 reads ViewReels[13 % 5][13 / 5], that is
        /// ViewReels[3][2].
        /// </summary>
        protected int ToDrawableId(int index)
        {
            return ViewReels[index % Engine.ReelConfig.ReelCount][index / Engine.ReelConfig.ReelCount];
        }
    }
}

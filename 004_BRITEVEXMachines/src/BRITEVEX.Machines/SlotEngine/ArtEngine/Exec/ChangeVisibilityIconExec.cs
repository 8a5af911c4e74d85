/*
 * Creates an interval action that shows or hides the icon at one reel and line of a chosen game
 * field, but only when the configured condition holds for the animation message. Game field, reel
 * and line are configured strings resolved against the message and parsed as integers. The game
 * field number indexes the shared read-only list of reel engines.
 */
using System.Collections.ObjectModel;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Evtero;
using Evtero.Actions.Interval;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Actions;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class ChangeVisibilityIconExec : BaseActionExec
    {
        private readonly string _gameField;
        private readonly string _reel;
        private readonly string _line;
        private readonly bool _isVisible;
        private readonly string _condition;
        private readonly ReadOnlyCollection<ReelEngine> _reelEngines;

        public ChangeVisibilityIconExec(string gameField, string reel, string line, bool isVisible, string condition, ReadOnlyCollection<ReelEngine> reelEngines,
            IFramePulse pulse = null) : base(null, pulse)
        {
            _gameField = gameField;
            _reel = reel;
            _line = line;
            _isVisible = isVisible;
            _condition = condition;
            _reelEngines = reelEngines;
        }

        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            // If the condition fails, a zero-length empty action is returned and no engine is
            // touched.
            if (!SlotEngineExt.GetCondition(_condition, context.Message))
                return new EmptyIntervalAction(0);
            var gameField = int.Parse(SlotEngineExt.ModifyName(_gameField, context.Message));
            var reelId = int.Parse(SlotEngineExt.ModifyName(_reel, context.Message));
            var lineId = int.Parse(SlotEngineExt.ModifyName(_line, context.Message));

            // gameField must be a valid index into _reelEngines, otherwise the indexer throws.
            return new ChangeReelIconVisibilityAction(_reelEngines[gameField], reelId, lineId, _isVisible);
        }
    }
}

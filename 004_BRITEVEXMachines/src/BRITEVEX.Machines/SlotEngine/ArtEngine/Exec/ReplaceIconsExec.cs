/*
 * Replaces the icon at one reel and line of a game field with another icon id, but only when a
 * condition holds for the animation message and a given icon id appears in a configured list of
 * source ids. All values are configured strings resolved against the message, and the context is
 * ended on every path.
 */
using System.Collections.ObjectModel;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using Linq.Extras;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class ReplaceIconsExec : BaseExec
    {
        private readonly string _condition;
        private readonly string _gameField;
        private readonly string _reel;
        private readonly string _line;
        private readonly string _iconId;
        private readonly string _toIcon;
        private readonly string _fromIcons;
        private readonly ReadOnlyCollection<ReelEngine> _reelEngines;

        public ReplaceIconsExec(string condition, string gameField, string reel, string line, string iconId, string toIcon, string fromIcons, ReadOnlyCollection<ReelEngine> reelEngines) : base(null)
        {
            _condition = condition;
            _gameField = gameField;
            _reel = reel;
            _line = line;
            _iconId = iconId;
            _toIcon = toIcon;
            _fromIcons = fromIcons;
            _reelEngines = reelEngines;
        }

        public override void Exec(AnimationContext context)
        {
            if (!SlotEngineExt.GetCondition(_condition, context.Message))
            {
                context.Ended();
                return;
            }

            var fromIcons = SlotEngineExt.GetIntArrFromString(SlotEngineExt.ModifyName(_fromIcons, context.Message));
            var iconId = int.Parse(SlotEngineExt.ModifyName(_iconId, context.Message));
            // If iconId is not among fromIcons nothing is replaced; the remaining values are
            // parsed only after this check passes.
            if (fromIcons.IndexOf(iconId) == -1)
            {
                context.Ended();
                return;
            }
            var gameField = int.Parse(SlotEngineExt.ModifyName(_gameField, context.Message));
            var reel = int.Parse(SlotEngineExt.ModifyName(_reel, context.Message));
            var line = int.Parse(SlotEngineExt.ModifyName(_line, context.Message));
            var toIcon = int.Parse(SlotEngineExt.ModifyName(_toIcon, context.Message));

            var engine = _reelEngines[gameField];
            var position = reel + line * engine.ReelConfig.ReelCount;
            // The command takes an array of positions; this single-element array replaces just the
            // one cell.
            var command = new ReplaceIconEntitiesByPositionsCommand(engine, toIcon, new[] { position });
            command.Execute();
            context.Ended();
        }
    }
}

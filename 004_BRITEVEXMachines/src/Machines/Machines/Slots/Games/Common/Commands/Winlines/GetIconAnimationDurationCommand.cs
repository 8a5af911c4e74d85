/*
 * Finds the length, in milliseconds, of a named animation on an icon's control node. The icon is
 * taken from the reel engine's icon model, with 0 as the first argument and the icon id. Result is
 * 0 if the icon is missing or has no action with that name.
 */
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines
{
    public class GetIconAnimationDurationCommand : ICommandWithResult<int>
    {
        private readonly ReelEngine _reelEngine;
        private readonly int _iconId;
        private readonly string _animationName;

        public GetIconAnimationDurationCommand(ReelEngine reelEngine, int iconId, string animationName = "")
        {
            _reelEngine = reelEngine;
            _iconId = iconId;
            _animationName = animationName;
        }

        public void Execute()
        {
            var duration = 0;
            var icon = _reelEngine.IconModel.Icon(0, _iconId);

            // Because the value is compared with 0, a zero or negative duration also leaves the
            // result at 0.
            if (icon != null && ((ControlNode)icon).Actions.TryGetValue(_animationName, out var action) && action.DurationInMilliseconds > duration)
            {
                duration = action.DurationInMilliseconds;
            }

            Result = duration;
        }

        public int Result { get; private set; }
    }
}

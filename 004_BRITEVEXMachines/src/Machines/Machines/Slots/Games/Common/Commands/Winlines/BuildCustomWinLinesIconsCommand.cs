/*
 * Builds one parallel animation for win-line icons grouped by icon id. For each group, a
 * caller-supplied function gives the animation duration for that id. An icon animation with that
 * duration is then made for every icon in the group, and one sound action is added for the group.
 * The input has the same shape as the result of CollectCustomWinlineIconsCommand.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions.Interval;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines
{
    public class BuildCustomWinLinesIconsCommand : ICommandWithResult<AbstractIntervalAction>
    {
        private readonly WinLineDto _winLineDto;
        private readonly List<KeyValuePair<int, List<IconIndex>>> _customWinLineIcons;
        private readonly Func<WinLineDto, int, int> _getIconAnimationDurationFunc;
        private readonly Func<WinLineDto, IconIndex, int, AbstractIntervalAction> _getWinLineIconAnimationFunc;
        private readonly Func<WinLineDto, int, int, AbstractIntervalAction> _getWinLineSoundActionFunc;

        public BuildCustomWinLinesIconsCommand(
            WinLineDto winLineDto,
            List<KeyValuePair<int, List<IconIndex>>> customWinLineIcons,
            Func<WinLineDto, int, int> getIconAnimationDurationFunc,
            Func<WinLineDto, IconIndex, int, AbstractIntervalAction> getWinLineIconAnimationFunc,
            Func<WinLineDto, int, int, AbstractIntervalAction> getWinLineSoundActionFunc)
        {
            _winLineDto = winLineDto;
            _customWinLineIcons = customWinLineIcons;
            _getIconAnimationDurationFunc = getIconAnimationDurationFunc;
            _getWinLineIconAnimationFunc = getWinLineIconAnimationFunc;
            _getWinLineSoundActionFunc = getWinLineSoundActionFunc;
        }

        public void Execute()
        {
            // When there are no groups, the result is a zero-length empty action, so Result is
            // never null.
            if (_customWinLineIcons == null || _customWinLineIcons.Count == 0)
            {
                Result = new EmptyIntervalAction(0);
                return;
            }

            var intervals = new List<AbstractIntervalAction>();
            for (int i = 0; i < _customWinLineIcons.Count; i++)
            {
                var customWinLineIcon = _customWinLineIcons[i];

                var iconId = customWinLineIcon.Key;
                // The duration is worked out once for each icon id, and every icon of that id and
                // its sound use the same value.
                var duration = _getIconAnimationDurationFunc(
                    _winLineDto, iconId);

                for (int j = 0; j < _customWinLineIcons[i].Value.Count; j++)
                {
                    var iconIndex = _customWinLineIcons[i].Value[j];

                    intervals.Add(_getWinLineIconAnimationFunc(
                        _winLineDto, iconIndex, duration));
                }

                // The sound is added once per group, not once per icon; for example, groups of 3
                // and 2 icons give 5 animations plus 2 sounds, 7 actions in total.
                intervals.Add(_getWinLineSoundActionFunc(
                    _winLineDto, iconId, duration));
            }

            Result = new ParallelInterval(intervals);
        }

        public AbstractIntervalAction Result { get; private set; }
    }
}

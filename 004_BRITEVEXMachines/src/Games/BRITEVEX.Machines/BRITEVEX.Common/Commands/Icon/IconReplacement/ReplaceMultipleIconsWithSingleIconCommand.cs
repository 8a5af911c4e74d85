/*
 * Replaces, in place, every icon of a reel array that appears in the source set with one icon id;
 * Result is that same array, so the caller's array shows the change. For reel {1,5,2}, source
 * {1,2} and icon 9, the array becomes {9,5,9}.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.IconReplacement
{
    public class ReplaceMultipleIconsWithSingleIconCommand : ICommandWithResult<int[]>
    {
        private readonly int[] _source;
        private readonly int _toIconIndex;
        private readonly int[] _reelIcons;

        public ReplaceMultipleIconsWithSingleIconCommand(int[] reelIcons, int[] source, int toIconIndex)
        {
            _reelIcons = reelIcons;
            _source = source;
            _toIconIndex = toIconIndex;
        }

        public void Execute()
        {
            for (int lineIndex = 0; lineIndex < _reelIcons.Length; lineIndex++)
            {
                if (_source.Contains(_reelIcons[lineIndex]))
                {
                    _reelIcons[lineIndex] = _toIconIndex;
                }
            }
        }

        public int[] Result => _reelIcons;
    }
}

/*
 * Writes replacement icons into one reel's icon array in place. Only infos whose ReelIndex equals
 * this reel's number are used, each putting its FromIcon at its LineIndex. A later info for the
 * same line overwrites an earlier one, and a LineIndex outside the array throws.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.IconReplacement
{
    public class ReplaceIconsOnReelCommand : ICommand
    {
        private readonly int[] _reelIcons;
        private readonly IReadOnlyList<ReplaceIconInfo> _iconReplacementInfos;
        private readonly int _reelNumber;

        public ReplaceIconsOnReelCommand(int[] reelIcons, int reelNumber, IReadOnlyList<ReplaceIconInfo> iconReplacementInfos)
        {
            _reelIcons = reelIcons;
            _iconReplacementInfos = iconReplacementInfos;
            _reelNumber = reelNumber;
        }

        public void Execute()
        {
            for (int i = 0; i < _iconReplacementInfos.Count; i++)
            {
                if (_reelNumber == _iconReplacementInfos[i].ReelIndex)
                {
                    _reelIcons[_iconReplacementInfos[i].LineIndex] = _iconReplacementInfos[i].FromIcon;
                }
            }
        }
    }
}

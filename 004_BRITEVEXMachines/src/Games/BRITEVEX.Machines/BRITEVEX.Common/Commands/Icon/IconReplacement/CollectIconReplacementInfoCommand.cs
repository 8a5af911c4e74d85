/*
 * Builds one ReplaceIconInfo per upgrade win, pairing its from and to icons with the icon record
 * found at its position. Result has the same length and order as the upgrade list and is null
 * until Execute runs.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.IconReplacement
{
    public class CollectIconReplacementInfoCommand : ICommandWithResult<IReadOnlyList<ReplaceIconInfo>>
    {
        private readonly IReadOnlyList<NreUpgradeWinInfo> _upgradeWinInfos;
        private readonly IReadOnlyList<ReelLinePositionIconInfo> _icons;

        public CollectIconReplacementInfoCommand(IReadOnlyList<NreUpgradeWinInfo> upgradeWinInfos, IReadOnlyList<ReelLinePositionIconInfo> icons)
        {
            _upgradeWinInfos = upgradeWinInfos;
            _icons = icons;
        }

        public void Execute()
        {
            var replaceIconInfos = new ReplaceIconInfo[_upgradeWinInfos.Count];

            for (int ri = 0; ri < _upgradeWinInfos.Count; ri++)
            {
                // First throws InvalidOperationException when ByPositions finds no icon at the
                // position, which aborts the whole collection; with several matches only the first
                // is used.
                var position = _icons.ByPositions(_upgradeWinInfos[ri].position).First();
                // Arguments go in the order fromIcon, toIcon, position.
                replaceIconInfos[ri] = new ReplaceIconInfo(_upgradeWinInfos[ri].fromIcon, _upgradeWinInfos[ri].toIcon, position);
            }

            Result = replaceIconInfos;
        }

        public IReadOnlyList<ReplaceIconInfo> Result { get; private set; }
    }
}

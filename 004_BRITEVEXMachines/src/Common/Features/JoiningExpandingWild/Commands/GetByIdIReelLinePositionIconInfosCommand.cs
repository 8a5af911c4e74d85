/*
 * Filters a list of reel icon infos down to the ones whose IconId equals a single target id,
 * keeping input order. Result stays null until Execute has run.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild.Commands
{
    public class GetByIdIReelLinePositionIconInfosCommand : ICommandWithResult<ReelLinePositionIconInfo[]>
    {
        private readonly IReadOnlyList<ReelLinePositionIconInfo> _icons;
        private readonly int _targetIconId;

        public GetByIdIReelLinePositionIconInfosCommand(
            IReadOnlyList<ReelLinePositionIconInfo> icons, 
            int targetIconId)
        {
            _icons = icons;
            _targetIconId = targetIconId;
        }
        
        public void Execute()
        {
            // Duplicates in the input stay in the result, and no match gives an empty array rather
            // than null, e.g. ids [4,7,4] with target 4 give two entries.
            Result = _icons.Where(i => _targetIconId == i.IconId).ToArray();
        }

        public ReelLinePositionIconInfo[] Result { get; private set; }
    }
}

/*
 * Selects the icon infos whose Position appears in a given array of positions. The result keeps
 * the order of the icon list, not the order of the positions array, and is null until Execute
 * runs.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild.Commands
{
    public class GetByPositionReelLinePositionIconInfosCommand : ICommandWithResult<ReelLinePositionIconInfo[]>
    {
        private readonly IReadOnlyList<ReelLinePositionIconInfo> _icons;
        private readonly int[] _positions;

        public GetByPositionReelLinePositionIconInfosCommand(
            IReadOnlyList<ReelLinePositionIconInfo> icons, 
            int[] positions)
        {
            _icons = icons;
            _positions = positions;
        }

        public void Execute()
        {
            // Array.IndexOf scans _positions once per icon. A position repeated in the array does
            // not repeat an icon, and an empty positions array gives an empty result.
            Result = _icons.Where(w => System.Array.IndexOf(_positions, w.Position) != -1).ToArray();
        }

        public ReelLinePositionIconInfo[] Result { get; private set; }
    }
}

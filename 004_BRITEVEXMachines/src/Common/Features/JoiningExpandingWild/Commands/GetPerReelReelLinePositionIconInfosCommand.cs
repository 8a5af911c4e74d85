/*
 * Picks out the icon infos on one reel by comparing ReelIndex with the reel number given to the
 * constructor. The array keeps input order, is empty when no icon sits on that reel, and is null
 * until Execute runs.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild.Commands
{
    public class GetPerReelReelLinePositionIconInfosCommand : ICommandWithResult<ReelLinePositionIconInfo[]>
    {
        private readonly IReadOnlyList<ReelLinePositionIconInfo> _icons;
        private readonly int _reel;

        public GetPerReelReelLinePositionIconInfosCommand(
            IReadOnlyList<ReelLinePositionIconInfo> icons, 
            int reel)
        {
            _icons = icons;
            _reel = reel;
        }

        public void Execute()
        {
            Result = _icons.Where(w => w.ReelIndex == _reel).ToArray();
        }

        public ReelLinePositionIconInfo[] Result { get; private set; }
    }
}

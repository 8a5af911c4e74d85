/*
 * Wraps one combination from the engine model. It copies the combination's id and line id and
 * pairs them with an icon-position list supplied by the caller, which is stored by reference.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Networking.Infos
{
    public class CombinationInfo
    {
        public int Id { get; }

        public int LineId { get; }

        public IReadOnlyList<ReelLinePositionIconInfo> Icons { get; }

        public CombinationInfo(NreCombinationInfo nreCombinationInfo, IReadOnlyList<ReelLinePositionIconInfo> icons)
        {
            Id = nreCombinationInfo.id;
            LineId = nreCombinationInfo.lineId;
            Icons = icons;
        }
    }
}

/*
 * Model and view DTO holding a read-only list of fly icon infos, each giving reel, line, position,
 * icon id and game field.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FlyIcons
{
    public class FlyIconModelDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly IReadOnlyList<ReelLinePositionIconInfo> FlyIconInfos;

        public FlyIconModelDto(IReadOnlyList<ReelLinePositionIconInfo> flyIconInfos)
        {
            FlyIconInfos = flyIconInfos;
        }
    }
}

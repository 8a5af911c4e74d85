/*
 * Holds fly icon data grouped under int keys, where each key maps to an array of icon infos, plus
 * an availability flag. Unlike the sibling DTOs, it implements no feature DTO interface.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.FlyIcons
{
    public class FlyIconFeatureDto
    {
        public readonly IReadOnlyList<KeyValuePair<int, ReelLinePositionIconInfo[]>> FlyIconInfoGroups;
        public readonly bool IsAvailable;

        public FlyIconFeatureDto(IReadOnlyList<KeyValuePair<int, ReelLinePositionIconInfo[]>> flyIconInfoGroups, bool isAvailable)
        {
            FlyIconInfoGroups = flyIconInfoGroups;
            IsAvailable = isAvailable;
        }
    }
}

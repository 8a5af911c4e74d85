/*
 * One replacement request: the icons, with their positions, to overwrite, and the one icon id they
 * all become.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Dtos {
    public class IconReplacementDto {
        // ReSharper disable once UnusedAutoPropertyAccessor.Global
        public IReadOnlyList<ReelLinePositionIconInfo> SourceIcons { get; }
        // ReSharper disable once MemberCanBePrivate.Global
        public int TargetIconsId { get; }

        public IconReplacementDto(IReadOnlyList<ReelLinePositionIconInfo> sourceIcons, int targetIconsId) {
            SourceIcons = sourceIcons;
            TargetIconsId = targetIconsId;
        }
    }
}

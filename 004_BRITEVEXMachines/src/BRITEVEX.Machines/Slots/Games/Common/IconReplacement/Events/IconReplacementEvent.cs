/*
 * Event carrying the replacement entries, in the order they were added, for the replacement
 * components to apply.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Dtos;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Events {
    public class IconReplacementEvent : IEvent {
        public readonly IReadOnlyList<IconReplacementDto> IconReplacementDtos;

        public IconReplacementEvent(List<IconReplacementDto> iconReplacementDtos) {
            IconReplacementDtos = iconReplacementDtos;
        }
    }
}

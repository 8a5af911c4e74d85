/*
 * Turns the current spin's icons into one icon-replacement event. For each configuration in list
 * order, it gathers the icons whose id appears in that configuration's source list and whose game
 * field matches its reel engine id. Only non-empty matches become entries, so the event may carry
 * an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Controllers.Infra.Events;
using Linq.Extras;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Dtos;
using BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Events;
using BRITEVEX.Machines.Slots.Games.Common.RetriggerEventsSystem;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReplacement.Builders {
    public class DefaultIconReplacementEventsBuilder : IRetriggerEventsBuilder {
        public IReadOnlyList<IconReplacementBuilderConfiguration> ReplaceConfigurations;

        public DefaultIconReplacementEventsBuilder(IReadOnlyList<IconReplacementBuilderConfiguration> replaceConfigurations) {
            ReplaceConfigurations = replaceConfigurations;
        }

        public IEvent Build(RetriggerEventContext context) {
            var iconReplacementDtos = new List<IconReplacementDto>();
            using var enumerator = ReplaceConfigurations.GetEnumerator();
            while (enumerator.MoveNext()) {
                var replaceConfiguration = enumerator.Current;
                // Both filters must hold. For example, with ReelEngineId 1, SourceIcons {3, 5} and
                // TargetIcon 9, an icon (id 3, field 1) is kept, while (id 5, field 0) is dropped.
                // That gives one entry that turns that single icon into 9.
                var sourceIcons = context.Icons.Where(i => replaceConfiguration.SourceIcons.IndexOf(i.IconId) > -1).Where(i => i.GameFieldIndex == replaceConfiguration.ReelEngineId).ToList();

                // Skipping empty matches ensures every entry has at least one icon, and all of an
                // entry's icons share one game field.
                if (sourceIcons.Count > 0) {
                    iconReplacementDtos.Add(new IconReplacementDto(sourceIcons, replaceConfiguration.TargetIcon));
                }
            }
            return new IconReplacementEvent(iconReplacementDtos);
        }
    }
}

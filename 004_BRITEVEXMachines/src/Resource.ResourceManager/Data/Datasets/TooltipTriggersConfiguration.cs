/*
 * Collects two maps from an event id to the tooltip ids to show or hide when that event fires,
 * built through chained calls that each return the same instance. The array overloads call
 * Dictionary.Add, so registering an event id that already has an entry throws ArgumentException.
 * The single-id overloads merge into any existing entry instead.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Implementations {
    public class TooltipTriggersConfiguration {

        public readonly  Dictionary<string, string[]> ShowTriggers = new Dictionary<string, string[]>(); 
        
        public readonly  Dictionary<string, string[]> HideTriggers = new Dictionary<string, string[]>();

        public TooltipTriggersConfiguration ShowOnTrigger(string eventId, string[] tooltipIds) {
            ShowTriggers.Add(eventId, tooltipIds);
            return this;
        }

        public TooltipTriggersConfiguration HideOnTrigger(string eventId, string[] tooltipIds) {
            HideTriggers.Add(eventId, tooltipIds);
            return this;
        }

        public TooltipTriggersConfiguration ShowOnTrigger(string eventId, string tooltipId) {
            AddTrigger(ShowTriggers, eventId, tooltipId);
            return this;
        }

        public TooltipTriggersConfiguration HideOnTrigger(string eventId, string tooltipId) {
            AddTrigger(HideTriggers, eventId, tooltipId);
            return this;
        }

        /// <summary>
        /// Appends one id by copying into an array one longer: ["a","b"] plus "c" becomes
        /// ["a","b","c"]. Repeated ids within one event are kept.
        /// </summary>
        private static void AddTrigger(Dictionary<string, string[]> triggers, string eventId, string tooltipId) {
            string[] tooltipIds;
            if (!triggers.TryGetValue(eventId, out tooltipIds)) {
                triggers.Add(eventId, new[] { tooltipId });
                return;
            }
            var extended = new string[tooltipIds.Length + 1];
            tooltipIds.CopyTo(extended, 0);
            extended[tooltipIds.Length] = tooltipId;
            triggers[eventId] = extended;
        }
    }
}

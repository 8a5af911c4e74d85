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
    }
}

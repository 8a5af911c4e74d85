/*
 * Reads the JSON event configuration into an EventsConfig. Each entry in events is a string map.
 * Entries with entry_type define groups keyed by their event_group value, or failing that by their
 * event_sub_group value. Entries with event_type become EventInfo objects keyed by event type. The
 * percent key is parsed and removed from each group and event entry, and entry_type is removed
 * from group entries, so the remaining keys are what the entries keep.
 */
using System.Collections.Generic;
using EventStreaming.DTO;
using Newtonsoft.Json;

namespace EventStreaming
{
    public class EventStreamingConfigParser
    {
        private const string EventType = "event_type";
        private const string EntryType = "entry_type";
        private const string EventGroup = "event_group";
        private const string EventSubGroup = "event_sub_group";
        private const string Percent = "percent";

        public EventsConfig Parse(string config)
        {
            var logConfigJson = JsonConvert.DeserializeObject<LogConfig<Dictionary<string, string>>>(config);
            var eventGroupDict = new Dictionary<string, Group>();
            var eventSubGroupDict = new Dictionary<string, Group>();
            var eventDict = new Dictionary<string, EventInfo>();

            foreach (var eventDescription in logConfigJson.events)
            {
                if (eventDescription.ContainsKey(EntryType))
                {
                    if (eventDescription.TryGetValue(EventGroup, out string eventGroupValue))
                    {
                        // GetEventPercent runs as an argument before Group's constructor, so the
                        // map it receives no longer holds percent. Add throws on a repeated group
                        // name.
                        eventGroupDict.Add(eventGroupValue, new Group(eventDescription, GetEventPercent(eventDescription)));
                    }
                    else if (eventDescription.TryGetValue(EventSubGroup, out string eventSubGroupValue))
                    {
                        eventSubGroupDict.Add(eventSubGroupValue, new Group(eventDescription, GetEventPercent(eventDescription)));
                    }

                    eventDescription.Remove(EntryType);
                }
                else if (eventDescription.TryGetValue(EventType, out string eventType))
                {
                    // Event entries must carry both event_group and event_sub_group, because the
                    // indexer throws for a missing key. Add throws for a repeated event type.
                    var eventGroup = eventDescription[EventGroup];
                    var eventSubGroup = eventDescription[EventSubGroup];
                    var info = new EventInfo(eventType, eventGroup, eventSubGroup);
                    info.Percent = logConfigJson.base_percent * GetEventPercent(eventDescription);
                    info.Fields = eventDescription;
                    eventDict.Add(eventType, info);
                }
            }

            var baseInfo = logConfigJson.base_info;
            return new EventsConfig(baseInfo, eventDict, eventGroupDict, eventSubGroupDict, logConfigJson.base_url);
        }

        private static int GetEventPercent(IDictionary<string, string> eventDescription)
        {
            eventDescription.TryGetValue(Percent, out string percentStr);
            // A missing or non-integer percent yields 100; for example, "abc" gives 100.
            if (!int.TryParse(percentStr ?? "100", out int percent))
            {
                percent = 100;
            }

            eventDescription.Remove(Percent);
            return percent;
        }
    }
}

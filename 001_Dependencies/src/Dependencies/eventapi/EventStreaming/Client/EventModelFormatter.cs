/*
 * Turns an event into a flat string map for sending. Configured field values from the event's
 * EventInfo are resolved first, and values starting with '#' are looked up as variables. The
 * event's own key-value pairs are then written over them. Variables and DynamicVariables are
 * written by EventStreamingService under Lock and copied here under the same Lock.
 */
using System;
using System.Collections.Generic;
using EventStreaming.Utils;

namespace EventStreaming
{
    public class EventModelFormatter
    {
        internal readonly Dictionary<string, string> Variables = new Dictionary<string, string>();
        internal readonly Dictionary<string, Func<string>> DynamicVariables = new Dictionary<string, Func<string>>();

        private readonly KeyValueFormatter _kvFormatter = new KeyValueFormatter();

        internal readonly object Lock = new object();

        internal EventModel GetEventModel(ESEventBase e, EventInfo info, EventsConfig config)
        {
            if (info == null)
            {
                return null;
            }

            Dictionary<string, string> vars;
            Dictionary<string, Func<string>> dynamicVars;
            // Snapshots both maps so that the loop and any getters run outside the lock while
            // other threads change variables.
            lock (Lock)
            {
                vars = new Dictionary<string, string>(Variables);
                dynamicVars = new Dictionary<string, Func<string>>(DynamicVariables);
            }

            var kvRequest = _kvFormatter.ToKeyValuePairs(e);
            var allFields = new Dictionary<string, string>();
            foreach (var field in info.GetAllFields(config))
            {
                string value = null;
                if (field.Value.Length > 0 && field.Value[0] == '#')
                {
                    Func<string> func;
                    if (dynamicVars.TryGetValue(field.Value, out func) && func != null)
                        value = func();
                    // A getter that returns null falls back to the static value. For example,
                    // "#uid" with no getter and no static entry leaves value null, so that field
                    // is dropped.
                    if (value == null)
                        vars.TryGetValue(field.Value, out value);
                }
                else
                {
                    value = field.Value;
                }

                if (value != null)
                    allFields[field.Key] = value;
            }

            foreach (var kv in kvRequest)
            {
                if (kv.Value != null)
                    allFields[kv.Key] = kv.Value;
            }

            allFields.Remove("Percent");

            return new EventModel(allFields);
        }
    }
}

/*
 * Holds one process-wide funnel id: Create sets it to the current Unix time as a string and
 * returns it, and Get returns the latest value, or null before any Create.
 */
using Evtero.Ext;
using System;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    public static class TranFunnelId
    {
        private static string _tranFunnelId;

        public static string Create(){
            return _tranFunnelId = DateTime.Now.ToUnixTime().ToString();
        }

        public static string Get()
        {
            return _tranFunnelId;
        }
    }
}

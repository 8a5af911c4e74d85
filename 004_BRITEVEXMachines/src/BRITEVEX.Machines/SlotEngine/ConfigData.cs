/*
 * Holds a list of component settings, each a string-keyed dictionary, initialised empty.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.SlotEngine
{
    public class ConfigData
    {
        public List<Dictionary<string, object>> Components = new List<Dictionary<string, object>>();
    }
}

using System.Collections.Generic;

namespace BRITEVEX.Machines.SlotEngine
{
    /// <summary>
    /// A loaded config with its art map taken apart: constants, feature triggers, resources and animations,
    /// which the loader merges from the configs a machine's config loads.
    /// </summary>
    public class ConfigDataContainer
    {
        public ConfigData Data;

        public Dictionary<string, object> Constants;

        public List<Dictionary<string, object>> Triggers;

        public List<Dictionary<string, object>> Resources;

        public List<Dictionary<string, object>> Anims;
    }
}

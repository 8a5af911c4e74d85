/*
 * Plain start-up configuration for one feature: ids, a feature type name, keyed values and
 * sub-config integers.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Networking.Model
{
    public class StartGameConfig
    {
        public int Id;
        public int FeatureId;
        public string FeatureType;
        public Dictionary<string, object> Values;
        public int[] SubConfigs;
    }
}

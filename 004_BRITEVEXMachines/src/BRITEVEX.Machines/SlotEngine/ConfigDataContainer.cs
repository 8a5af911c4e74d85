/*
 * Groups parsed configuration sections. Unlike ConfigData.Components, none of these fields is
 * initialised, so each stays null until assigned.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.SlotEngine
{
    public class ConfigDataContainer
    {
        public ConfigData Data;

        public Dictionary<string, object> Constants;

        public List<Dictionary<string, object>> Triggers;

        public List<Dictionary<string, object>> Resources;

        public List<Dictionary<string, object>> Anims;
    }
}

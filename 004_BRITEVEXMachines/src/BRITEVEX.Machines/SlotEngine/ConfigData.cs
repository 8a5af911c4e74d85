using System.Collections.Generic;

namespace BRITEVEX.Machines.SlotEngine
{
    /// <summary>
    /// A machine's conf.json as read: its list of component entries (each a JSON object by key: "name",
    /// "LoadConfig", the art map's "const"/"triggers"/"res"/"anims", ...).
    /// </summary>
    public class ConfigData
    {
        public List<Dictionary<string, object>> Components = new List<Dictionary<string, object>>();
    }
}

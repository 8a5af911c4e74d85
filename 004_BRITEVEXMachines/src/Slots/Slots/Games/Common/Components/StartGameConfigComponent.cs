/*
 * Serves feature and client configuration from the start game response: feature configs by name
 * and by id, the client config group for a name, and the configured feature triggers.
 */
using Core.Extensions;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class StartGameConfigComponent : SlotComponentBase, IStartGameConfig
    {
        public StartGameConfig[] GetFeatureConfigsByName(string configName)
        {
            return StartGameResponse.GetStartGameConfigsByName(configName);
        }

        public StartGameConfig GetFeatureConfigById(int configId)
        {
            return StartGameResponse.GetStartGameConfigById(configId);
        }

        public object GetClientConfigByName(string name)
        {
            // A missing group name leaves value at its default, so null is returned instead of an
            // exception.
            object value;
            StartGameResponse.ClientConfig.Groups.TryGetValue(name, out value);
            return value;
        }

        public NreFeaturesTrigger[] ConfigTriggers
        {
            get { return StartGameResponse.ConfigTriggers; }
        }
    }
}

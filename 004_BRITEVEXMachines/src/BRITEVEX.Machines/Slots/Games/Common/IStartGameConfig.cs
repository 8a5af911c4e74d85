/*
 * Start-game configuration lookups: by config id, client config by name as an object, and the
 * ConfigTriggers array. The name-based feature lookup is marked Obsolete in favour of
 * ConfigTriggers.
 */
using System;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public interface IStartGameConfig
	{
        [Obsolete("Use ConfigTriggers")]
        StartGameConfig[] GetFeatureConfigsByName(string configName);
        StartGameConfig GetFeatureConfigById(int configId);
        object GetClientConfigByName(string name);

        NreFeaturesTrigger[] ConfigTriggers { get; }
	}
}

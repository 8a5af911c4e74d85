/*
 * Holds a config loader, a machine id, protocol versions and slot parameters, and on each Execute
 * loads the config and turns it into SlotData with the given factory, context and optional custom
 * builder and component types.
 */
using ArtEngine.Base.ArtEngine.Loader;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Info;
using System.Collections.Generic;

namespace BRITEVEX.Machines.SlotEngine
{
    public class SlotEngine
    {
        private readonly ConfigLoader _streamJson;
        private readonly SlotParams _slotParams;
        public string MachineId;
        public Dictionary<string, int> _protocolVersions;

        public SlotEngine(ConfigLoader streamJson, string machineId, Dictionary<string, int> protocolVersions, SlotParams slotParams = null)
        {
            MachineId        = machineId;
            _protocolVersions = protocolVersions;
            _streamJson      = streamJson;
            // Without slotParams, a fixed default SlotParams is used.
            _slotParams      = slotParams ?? new SlotParams(-1, -1, new int[]{2}, new int[]{1});
        }

        public SlotData Execute(ComponentFactory controllerContext, SlotContext contextInitializer, Dictionary<string, System.Type> customBuilders = null, Dictionary<string, System.Type> customComponents = null)
        {
            // Load is called again on every Execute, not once per engine.
            var slotComponentsConfig = new SlotComponentsConfig(_streamJson.Load(), customBuilders, controllerContext, contextInitializer, customComponents);
            return new SlotData(slotComponentsConfig, _slotParams, _protocolVersions);
        }
    }
}

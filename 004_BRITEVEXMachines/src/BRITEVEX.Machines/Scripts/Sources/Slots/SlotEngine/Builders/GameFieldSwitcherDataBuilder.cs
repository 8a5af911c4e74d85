/*
 * Art builder that reports which game fields become active on a spin and whether that set differs
 * from the fields that were active, using the multi-engine switcher and the configured engine
 * count.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;

namespace BRITEVEX.Machines.SlotEngine.Builders
{
    public class GameFieldsSwitcherDataBuilder : IArtBuilder
    {
        private readonly IMultiEngineSwitcher _switcher;
        private readonly MultiEngineReelConfigComponent _configComponent;

        public GameFieldsSwitcherDataBuilder(IMultiEngineSwitcher switcher, MultiEngineReelConfigComponent configComponent)
        {
            _switcher = switcher;
            _configComponent = configComponent;
        }

        public IDataMessage Build(SpinResponseEx response, SpinResponseEx prevResponse, IDataMessage resp)
        {
            var wasActiveFields = _switcher.GetWasActiveGameFields(_configComponent.EnginesCount, response);
            var willBeActiveFields = _switcher.GetWillBeActiveGameFields(_configComponent.EnginesCount, response);
            // True when either set has an element the other lacks; Except compares as sets, so
            // order and duplicates do not matter. For example, was {0,1} and will be {1,2} gives
            // true, while was {0,1} and will be {1,0} gives false.
            var fieldsChanged = willBeActiveFields.Except(wasActiveFields).Any() || wasActiveFields.Except(willBeActiveFields).Any();
            // fields_will_be_active carries the switcher's list for the same response and engine
            // count that fieldsChanged was computed from.
            return new Message(new Dictionary<string, object>()
                                {
                                    {"fieldsChanged", fieldsChanged},
                                    {
                                     "fields_will_be_active",
                                     _switcher.GetWillBeActiveGameFields(
                                                                         _configComponent.EnginesCount,
                                                                         response)
                                    }
                                });
        }

        public void OnInitialize(StartGameResponseEx startGameResponse) { }
    }
}

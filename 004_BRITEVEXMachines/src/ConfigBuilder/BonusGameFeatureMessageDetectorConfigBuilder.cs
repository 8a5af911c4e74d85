/*
 * Configures a bonus feature message detector's list sorter from a config dictionary. By default
 * the detector keeps the pass-through sorter, and a "sortByGameType" entry swaps in a sorter that
 * orders bonuses by a configured game-type list.
 */
using ArtEngine.Core;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.Builders;
using BRITEVEX.Machines.Slots.Components.BonusGame.Detectors.Sorter;

namespace BRITEVEX.Machines.Slots.Components.BonusGame.Detectors.ConfigBuilder
{
    public class BonusGameFeatureMessageDetectorConfigBuilder :
        BaseConfigBuilder<BonusGameFeatureMessageDetectorComponentBase>
    {
        public BonusGameFeatureMessageDetectorConfigBuilder()
        {
            // The handler is keyed by the name of the config entry it reacts to.
            Builder["sortByGameType"] = SortByGameType;
        }

        protected override void DefaultConfigInit(Dictionary<string, object> data, BonusGameFeatureMessageDetectorComponentBase target)
        {
            target.Sorter = new BonusGameDefaultSorter();
        }

        private static void SortByGameType(Dictionary<string, object> data, BonusGameFeatureMessageDetectorComponentBase target)
        {
            var sorterList = BRITEVEX.Machines.SlotEngine.SlotEngineExt.GetStringArr(data["sorterData"]);

            target.Sorter = new BonusGameByTypeSorter(sorterList);
        }
    }
}

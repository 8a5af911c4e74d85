/*
 * Static per-game tables mapping builder type names to types, in the same string-to-Type shape as
 * the custom builder maps that SlotEngine.Execute accepts.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.Builders.Calavera;
using BRITEVEX.Machines.SlotEngine.Builders.HappyPaws;
using BRITEVEX.Machines.SlotEngine.Builders.IndianEagleDataBuilders;
using BRITEVEX.Machines.SlotEngine.Builders.MirrorMe;

namespace BRITEVEX.Machines.SlotEngine.Builders
{
    public class DataBuilderRegistry
    {
        /// <summary>
        /// Keys come from nameof, so each key equals the simple name of its type and follows a
        /// rename of the class.
        /// </summary>
        public static Dictionary<string, System.Type> IndianEagleDataBuilder = new Dictionary<string, System.Type>()
        {
            { nameof(IndianEagleProgressiveDataBuilder), typeof(IndianEagleProgressiveDataBuilder) },
            { nameof(IndianEagleJackpotIconsSoundFeatureDataBuilder), typeof(IndianEagleJackpotIconsSoundFeatureDataBuilder) }
        };
        
        public static Dictionary<string, System.Type> CalaveraExpressDataBuilder = new Dictionary<string, System.Type>()
        {
            { nameof(CalaveraProgressiveDataBuilder), typeof(CalaveraProgressiveDataBuilder) }
        };

        public static Dictionary<string, System.Type> HappyPawsProgressiveDataBuilder = new Dictionary<string, System.Type>()
        {
            { nameof(HappyPawsProgressiveDataBuilder), typeof(HappyPawsProgressiveDataBuilder) },
            { nameof(HappyPawsFreeSpinsDataBuilder), typeof(HappyPawsFreeSpinsDataBuilder) }
        };
        
        /// <summary>
        /// BonusGameDataBuilder is listed here as well, so it is available under its name to
        /// anything reading this table.
        /// </summary>
        public static Dictionary<string, System.Type> MirrorMeDataBuilder = new Dictionary<string, System.Type>()
        {
            { nameof(GameFieldsSwitcherDataBuilder), typeof(GameFieldsSwitcherDataBuilder) },
            { nameof(MirrorMeExpandingWildsDataBuilder), typeof(MirrorMeExpandingWildsDataBuilder) },
            { nameof(BonusGameDataBuilder), typeof(BonusGameDataBuilder) }
        };
    }
}

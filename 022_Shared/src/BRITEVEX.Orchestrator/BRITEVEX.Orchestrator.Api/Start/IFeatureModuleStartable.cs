using System.Collections.Generic;
using SM.Segmentation.API;

namespace BRITEVEX.Orchestrator.Registration
{
    public interface IFeatureModuleStartable : IModuleStartable
    {
        /// <summary>
        /// Indicates whether module should be restarted if settings were changed.
        /// </summary>
        bool IsRestartable { get; }

        /// <summary>
        /// Indicates features related to this module.
        /// </summary>
        IEnumerable<GameFeature> Features { get; }

        /// <summary>
        /// Indicates string-based features related to this module.
        /// </summary>
        IEnumerable<GameFeatureString> FeaturesString { get; }
    }
}

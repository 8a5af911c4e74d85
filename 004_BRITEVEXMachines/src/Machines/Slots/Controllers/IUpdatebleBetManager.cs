using System;

namespace BRITEVEX.Machines
{
    public interface IUpdatebleBetManager
    {
        /// <summary>
        /// Bets features collection updated
        /// </summary>
        event Action FeaturesUpdated;

        /// <summary>
        /// Client gamebay has bet feature, which unavailable for player.
        /// </summary>
        bool IsCurrentFeaturesAvailable();

        /// <summary>
        /// Actialize bet features
        /// </summary>
        void ActualizeFeatures();
    }
}

/*
 * Refreshes the feature set asynchronously, checks whether a single feature is enabled, and raises
 * an event carrying the features model when the state changes.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.FeaturesManagement.API.Model;

namespace BRITEVEX.FeaturesManagement.API.Service
{
    public interface IFeaturesManagementService
    {
        Task<FeaturesModel> UpdateFeatures();
        bool IsFeatureEnabled(GameFeatureModel featureModel);
        event Action<FeaturesModel> FeaturesStateChanged;
    }
}

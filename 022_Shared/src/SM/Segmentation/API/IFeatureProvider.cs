/*
 * Contract for asking which game features are enabled, hearing about profile updates and
 * active-set changes, and disabling a feature at runtime.
 */
using System;

namespace SM.Segmentation.API
{
    public interface IFeatureProvider
    {
        event Action FeatureUpdated;

        event Action ActiveFeatureSetChanged;

        bool IsFeaturesUpdated { get; }

        bool IsSegmentIdEnabled(GameFeature feature);

        bool IsFeatureEnabled(GameFeature feature);

        bool IsFeatureIdEnabled(GameFeatureString featureId);

        void DisableFeature(GameFeature feature);
    }
}

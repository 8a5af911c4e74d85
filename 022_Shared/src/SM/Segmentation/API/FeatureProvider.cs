/*
 * Decides whether game features are enabled from the current segmentation profile, minus a set of
 * features switched off at runtime. Update swaps the profile and raises FeatureUpdated on every
 * call. It raises ActiveFeatureSetChanged only when the new segment set differs from the old one.
 * Features disabled here stay disabled across later updates, since Update never clears that set.
 */
using System;
using System.Collections.Generic;

namespace SM.Segmentation.API
{
    public class FeatureProvider : IFeatureProvider
    {
        private readonly HashSet<GameFeature> _disabled = new HashSet<GameFeature>();
        private SegmentationProfile _profile = SegmentationProfile.Empty;

        public event Action FeatureUpdated;

        public event Action ActiveFeatureSetChanged;

        public bool IsFeaturesUpdated { get; private set; }

        public void Update(SegmentationProfile profile)
        {
            // A null profile is treated as Empty, both for the comparison and for what gets
            // stored.
            var changed = !_profile.Equals(profile ?? SegmentationProfile.Empty);
            _profile = profile ?? SegmentationProfile.Empty;
            IsFeaturesUpdated = true;
            FeatureUpdated?.Invoke();
            if (changed)
                ActiveFeatureSetChanged?.Invoke();
        }

        public bool IsSegmentIdEnabled(GameFeature feature)
        {
            return !_disabled.Contains(feature) && _profile.Contains(feature);
        }

        public bool IsFeatureEnabled(GameFeature feature)
        {
            return IsSegmentIdEnabled(feature);
        }

        public bool IsFeatureIdEnabled(GameFeatureString featureId)
        {
            return _profile.Contains(featureId.ToString());
        }

        public void DisableFeature(GameFeature feature)
        {
            // Add returns false on a repeat, so the event fires only on the first disable of a
            // feature that the profile enables.
            if (_disabled.Add(feature) && _profile.Contains(feature))
                ActiveFeatureSetChanged?.Invoke();
        }
    }
}

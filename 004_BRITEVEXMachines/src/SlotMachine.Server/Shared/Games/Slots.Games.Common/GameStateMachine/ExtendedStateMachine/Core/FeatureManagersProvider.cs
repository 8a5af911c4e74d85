/*
 * Registry of feature managers keyed by FeatureKey, acting as the availability provider, the
 * updater and the manageable-feature provider at once. It starts with EmptyFeatureManagers for the
 * bonus and minigame keys. ActivateFeature swaps in fresh BonusFeatureManagers and
 * MinigameFeatureManagers, and SetManager can replace or add any key. Updates go to every
 * registered manager, while each query forwards to the manager under a single key.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core
{
    public class FeatureManagersProvider : IFeatureAvailabilityByIdProvider, IFeatureManagersUpdater, IManageableFeatureProvider
    {
        private readonly Dictionary<FeatureKey, IManageableFeature> _featureManagers = new Dictionary<FeatureKey, IManageableFeature>();

        public FeatureManagersProvider()
        {
            _featureManagers[FeatureKey.BonusManagerId] = new EmptyFeatureManagers();
            _featureManagers[FeatureKey.MinigameManagerId] = new EmptyFeatureManagers();
        }

        public void ActivateFeature()
        {
            // New instances discard any queue and running state the previous managers held. Code
            // that captured an old instance keeps using that instance.
            _featureManagers[FeatureKey.BonusManagerId] = new BonusFeatureManagers();
            _featureManagers[FeatureKey.MinigameManagerId] = new MinigameFeatureManagers();
        }

        public void SetManager(FeatureKey id, IManageableFeature manager)
        {
            // Overwrites an existing entry or adds a new key, which then also receives the
            // broadcast updates.
            _featureManagers[id] = manager;
        }

        public void Update(SpinResponseEx spinResponse)
        {
            foreach (var featureManager in _featureManagers)
            {
                featureManager.Value.Update(spinResponse);
            }
        }

        public void UpdateByMessages(IEnumerable<NreFeaturesTrigger> messages)
        {
            // Materialized once so a lazy sequence is enumerated a single time and every manager
            // receives the same list.
            var enumerable = messages.ToList();
            foreach (var featureManager in _featureManagers)
            {
                featureManager.Value.UpdateByMessages(enumerable);
            }
        }

        public IManageableFeature GetFeatureById(FeatureKey featureId)
        {
            // Uses the dictionary indexer, so a key never set by the constructor, ActivateFeature
            // or SetManager throws KeyNotFoundException. The same holds for the query methods
            // below.
            return _featureManagers[featureId];
        }

        public FeatureItem GetNextFeature(FeatureKey featureId)
        {
            return _featureManagers[featureId].GetNextFeature;
        }

        public bool IsFeatureRunning(FeatureKey featureId)
        {
            return _featureManagers[featureId].IsFeatureRunning;
        }

        public bool HasNextFeature(FeatureKey featureId)
        {
            return _featureManagers[featureId].HasNextFeature;
        }

        public FeatureItem CurrentlyRunningFeature(FeatureKey featureId)
        {
            return _featureManagers[featureId].CurrentlyRunningFeature;
        }
    }
}

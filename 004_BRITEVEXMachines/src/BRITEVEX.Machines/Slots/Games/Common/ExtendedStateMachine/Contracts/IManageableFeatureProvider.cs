/*
 * Feature managers keyed by FeatureKey. SetManager assigns a manager to a key, GetFeatureById
 * returns one by key, and ActivateFeature takes no arguments.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts
{
    public interface IManageableFeatureProvider
    {
        IManageableFeature GetFeatureById(FeatureKey featureId);
        
        void ActivateFeature();
        
        void SetManager(FeatureKey featureId, IManageableFeature manager);
    }
}

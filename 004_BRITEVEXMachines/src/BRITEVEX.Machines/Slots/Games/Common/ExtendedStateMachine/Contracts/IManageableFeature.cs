namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts
{
    /// <summary>
    /// Фича которой можно управлять
    /// </summary>
    public interface IManageableFeature : IReadOnlyFeatureManager, IFeatureManagersUpdater
    {
        void AddFeature(int id, string trigger, int triggerId);

        void AddFeature(int id, string trigger) => AddFeature(id, trigger, BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core.FeatureManagersBase.NoTriggerId);
       
        void Start();
        void Finish();
        
        void Skip();
        
        /// <summary>
        /// Сброс менеджера фичи к изначальному состоянию
        /// </summary>
        void Reset();
    }
}

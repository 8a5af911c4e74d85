namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts
{
    /// <summary>
    /// Фича которой можно управлять
    /// </summary>
    public interface IManageableFeature : IReadOnlyFeatureManager, IFeatureManagersUpdater
    {
        void AddFeature(int id, string trigger, int triggerId);
       
        void Start();
        void Finish();
        
        void Skip();
        
        /// <summary>
        /// Сброс менеджера фичи к изначальному состоянию
        /// </summary>
        void Reset();
    }
}

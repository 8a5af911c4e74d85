namespace BRITEVEX.Machines.Slots.Info.FeatureManager
{
    using BRITEVEX.Machines.Slots.Components.Infra;
    using BRITEVEX.Machines.Slots.Games.Common;

    /// <summary>
    /// Компаненты для основные компаненты МФЕ слотов.
    /// Фишка этих компаненнтов, что нельзя на лоби из фичи выйти во время бонуса.
    /// </summary>
    public class MfeSlotMultiDefaultSlotWithFeatureManagerComponents : MultiDefaultSlotWithFeatureManagerComponents
    {
        public MfeSlotMultiDefaultSlotWithFeatureManagerComponents(
            ComponentFactory controllerContext, SlotContext slotContext = null)
            : base(controllerContext, slotContext)
        {
        }


        protected override void Register()
        {
            base.Register();
            this.Append<DisableBackToLobbyButtonComponent>();
        }
    }
}

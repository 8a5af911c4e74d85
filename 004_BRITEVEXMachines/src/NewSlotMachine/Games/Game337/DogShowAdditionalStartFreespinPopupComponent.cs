/*
 * Builds the start-free-spin popup. Background sound is used only when the free spins are not
 * additional. The popup's second parameter is 1 in random-wild mode and 0 otherwise, read from the
 * shared ScatterType. Gift free spins always count as additional spins.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
    public class DogShowAdditionalStartFreespinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        private readonly DogShowActionPlanBuilderComponent _dogShowActionPlanBuilderComponent;

        public DogShowAdditionalStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory, DogShowActionPlanBuilderComponent dogShowActionPlanBuilderComponent) : base(loadingOverlayFactory, uiFactory)
        {
            _dogShowActionPlanBuilderComponent = dogShowActionPlanBuilderComponent;
        }

        protected override Popup<Evtero.Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            // Computed once here and used both to turn off background sound and to set the popup's
            // first parameter.
            var isAdditionalFreespins = IsAdditionalFreespins(current, previous);

            return _uiFactory.CreateAndInitialize<StartFreeSpinPopupWithBgSound>(ResourceManager)
                .WithBgSound(!isAdditionalFreespins)
                .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                .WithParams(isAdditionalFreespins, _dogShowActionPlanBuilderComponent.ScatterType == DogShowConstants.RandomWildScatter ? 1 : 0);
        }

        protected override bool IsAdditionalFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            // A gift free-spin state short-circuits the base check, so the popup treats those
            // spins as additional.
            return GameEnvironment.SlotState.IsGiftFreeSpins ||  base.IsAdditionalFreespins(current, previous);
        }
    }
}

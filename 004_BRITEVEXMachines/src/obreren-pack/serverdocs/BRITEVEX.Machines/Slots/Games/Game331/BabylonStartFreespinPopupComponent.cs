/*
 * Starts free spins by showing the start popup when BeginFreeSpins allows it. It then always
 * awaits the shared BabylonFreespinFeature animation and only afterwards resumes the state
 * machine.
 */
using Evtero;
using ReelsEngine.StateMachineExtensions;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game331
{
    internal class BabylonStartFreespinPopupComponent : DefaultStartFreespinPopupComponent
    {
        private readonly BabylonFreespinFeature _feature;

        public BabylonStartFreespinPopupComponent(
            IOverlayFactory loadingOverlayFactory, 
            MachinesUIFactory uiFactory,
            BabylonFreespinFeature feature)
            : base(loadingOverlayFactory, uiFactory)
        {
            _feature = feature;
        }

        /// <summary>
        /// Because the method is async void, callers cannot await it, and Resume is the step that
        /// lets the state machine continue.
        /// </summary>
        protected async override void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            if (BeginFreeSpins(current, previous))
            {
                await this.CreateAndShowPopup(_loadingOverlayFactory, () => CreatePopup(current, previous));
            }

            // The animation runs whether or not the popup was shown.
            await _feature.AnimateFeature();

            StateMachine.Resume();
        }
    }
}

/*
 * Stands in for a bonus game that is not implemented. A fresh bonus start and a bonus recovery
 * both ignore the bonus and show a one-button OK popup titled as not implemented, with
 * PopupDescription as its text. They then resume the game state machine.
 */
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Resources;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Games.Common.Bonus
{
    public class StubStartBonusGameComponent : StartBonusGameComponent
    {
        public string PopupDescription;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;

        public StubStartBonusGameComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IGameApi gameApi, ExecutionStrategies executionStrategies)
            : base(uiFactory, loadingOverlayFactory, gameApi, executionStrategies)
        {
            _uiFactory = uiFactory;
            _overlayFactory = loadingOverlayFactory;
        }

        /// <summary>
        /// Async void, so the caller does not wait; the state machine resumes only after both
        /// awaited steps complete.
        /// </summary>
        protected override async void StartBonus()
        {
            await IgnoreBonus();
            await ShowNotimplementerPopup(PopupDescription);
            GameEnvironment.GameStateMachine.Resume();
        }

        protected override async void OnBonusRecovery(IOverlayFactory loadingOverlayFactory, UIFactory uiFactory, SpinResponseEx response)
        {
            await IgnoreBonus();
            await ShowNotimplementerPopup(PopupDescription);
            GameEnvironment.GameStateMachine.Resume();
        }

        /// <summary>
        /// The popup is built lazily through the factory callback and shown with the overlay
        /// factory passed in at construction.
        /// </summary>
        private Task ShowNotimplementerPopup(string decription)
        {
            return this.CreateAndShowPopup(_overlayFactory, () => _uiFactory
                .CreateAndInitialize<GenericPopup>()
                .WithOneButton(AppResources.Popups_btnName_Ok, AppResources.Popups_title_NotImplemented, decription));
        }
    }
}

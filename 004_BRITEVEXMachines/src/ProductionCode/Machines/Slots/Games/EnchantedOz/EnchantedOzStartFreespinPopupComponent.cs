/*
 * Shows the Enchanted Oz free-spins start popup each time the reels state machine enters its
 * begin-free-spins state, then resumes that machine once the popup closes. OnStart subscribes and
 * caches the free-spin sound, and OnStop unsubscribes. The popup is filled with the spin count,
 * multiplier and minigame theme taken from the current and previous spin responses.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using ReelsEngine.BaseGame.StateMachine.States;


namespace BRITEVEX.Machines.Slots.Games.Game289
{
    class EnchantedOzStartFreespinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        private BaseSoundSceneObject _freeSpinsSound;
        public EnchantedOzStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory)
            : base(loadingOverlayFactory, uiFactory)
        {
        }

        protected override void OnStart()
        {
            StateMachine.BeginFreeSpins.ParamedEntered += OnStartFreespins;
            // Takes the first sound object under the "reels_free_spin" node, and the indexer
            // throws if that node holds none.
            _freeSpinsSound = GameEnvironment.RootScene
                .FindById<SceneObject>("reels_free_spin")
                .FindByType<BaseSoundSceneObject>()[0];
        }

        protected override void OnStop()
        {
            StateMachine.BeginFreeSpins.ParamedEntered -= OnStartFreespins;
        }

        protected override async void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            var isAdditionalFreespins = IsAdditionalFreespins(current, previous);

            // For additional free spins the cached sound is attached to the tickable root only
            // while the popup is shown, and it is removed after the popup closes.
            if (isAdditionalFreespins)
            {
                GameEnvironment.TickableObject.AddChild(_freeSpinsSound);
            }
            await this.CreateAndShowPopup<Unit>(_loadingOverlayFactory, () =>
                _uiFactory.CreateAndInitialize<EnchantedOzStartFreeSpinPopup>(ResourceManager)
                    .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                    .WithMultiplier(current.FreeSpinsMultiplier)
                    .WithParams(current.MinigameId, isAdditionalFreespins));
            if (isAdditionalFreespins)
            {
                GameEnvironment.TickableObject.RemoveChild(_freeSpinsSound);
            }
            // Resume runs only after the popup's task completes, so the free spins continue after
            // the popup has closed.
            StateMachine.Resume();
        }
    }
}

/*
 * Chooses the start-free-spins popup. A happy-hour round gets the happy-hour popup; any other
 * round gets the sticky-beer popup. Each popup receives the free-spin count and whether the spins
 * are additional. While the component is started, it also handles the BeginFreeSpins state. For
 * additional spins, it attaches the free-spins sound to the game's tickable object on entering
 * that state and detaches it on exit.
 */
using ReelsEngine.BaseGame.StateMachine;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Games.Game314.BrewfestPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    internal class BrewfestStartFreespinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        private readonly BrewfestFreeSpinsSoundComponent _sound;

        public BrewfestStartFreespinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory,
            BrewfestFreeSpinsSoundComponent sound)
            : base(loadingOverlayFactory, uiFactory)
        {
            _sound = sound;
        }

        protected override void OnStart()
        {
            base.OnStart();
            StateMachine.BeginFreeSpins.ParamedEntering += PreserveBackgroundMusic;
            StateMachine.BeginFreeSpins.ParamedExited += ReleaseBackgroundMusic;
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Removes the same handlers that OnStart added, so a stopped component no longer
            // attaches or detaches the sound.
            StateMachine.BeginFreeSpins.ParamedEntering -= PreserveBackgroundMusic;
            StateMachine.BeginFreeSpins.ParamedExited -= ReleaseBackgroundMusic;
        }

        protected override Popup<Evtero.Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            // isAdditional is computed once for whichever branch runs, and both branches take
            // their count from CalculateFreeSpinsQuantity with the same pair of responses.
            bool isAdditional = IsAdditionalFreespins(current, previous);

            if (current.IsHappyHourFreeSpins())
            {
                return
                    _uiFactory.CreateAndInitialize<HappyHourStartFreeSpinPopup>(ResourceManager)
                        .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                        .WithParams(isAdditional);
            }

            return
                _uiFactory.CreateAndInitialize<StickyBeerStartFreeSpinPopup>(ResourceManager)
                    .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous))
                    .WithParams(isAdditional);
        }

        /// <summary>
        /// Entering and exit use the same IsAdditionalFreespins test. The child added here is
        /// therefore removed in ReleaseBackgroundMusic whenever both events pass the same
        /// responses.
        /// </summary>
        private void PreserveBackgroundMusic(SpinResponseEx current, SpinResponseEx previous)
        {
            if (IsAdditionalFreespins(current, previous))
            {
                GameEnvironment.TickableObject.AddChild(_sound.Sound);
            }
        }

        private void ReleaseBackgroundMusic(SpinResponseEx current, SpinResponseEx previous)
        {
            if (IsAdditionalFreespins(current, previous))
            {
                GameEnvironment.TickableObject.RemoveChild(_sound.Sound);
            }
        }
    }
}

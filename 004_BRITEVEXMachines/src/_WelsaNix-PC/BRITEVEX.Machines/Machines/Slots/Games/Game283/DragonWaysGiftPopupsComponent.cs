/*
 * Shows a popup with free-spin counts when gift spins begin or when a free-spin session is
 * recovered, then resumes the paused state machine. Both handlers await the popup before calling
 * Resume, so the game waits until the popup is closed.
 */
using Evtero;
using SYDENOR.Common.UI;
using SF.CommonExtensions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;


namespace BRITEVEX.Machines.Slots.Games.Game283
{
    internal class DragonWaysGiftPopupsComponent : GiftPopupsComponent
    {
        private readonly MachinesUIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;

        public DragonWaysGiftPopupsComponent(MachinesUIFactory machinesUIFactory, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory)
            : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
            // The machines UI factory is kept separately because the popup type is created through
            // it, not through the base UIFactory.
            _uiFactory = machinesUIFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            SetViewContext(GameViewContext);
        }

        protected override async void OnFreeSpinRecovery(SpinResponseEx current, SpinResponseEx previous)
        {
            // The popup appears only when more free spins remain than were gifted and some were
            // gifted; for example, 12 free spins and 5 gifted shows 7 left.
            if (current.FreeSpins.Count > current.TotalGiftFreeSpins && current.TotalGiftFreeSpins > 0)
            {
                await this.CreateAndShowPopup(
                    _loadingOverlayFactory,
                    () => _uiFactory.CreateAndInitialize<DragonWaysAdditionalFreespinPopup>(ResourceManager)
                    .WithFreespinsLeftCount(current.FreeSpins.Count - current.TotalGiftFreeSpins));
            }

            // Resume runs whether or not a popup was shown, so recovery always continues.
            StateMachine.Resume();
        }

        protected override async void OnBeginGiftSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<DragonWaysAdditionalFreespinPopup>(ResourceManager)
                .WithGiftFreespinCount(current.TotalGiftFreeSpins));

            StateMachine.Resume();
        }
    }
}

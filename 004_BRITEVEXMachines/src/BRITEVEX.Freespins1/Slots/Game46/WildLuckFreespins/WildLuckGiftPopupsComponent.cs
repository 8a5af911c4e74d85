/*
 * Shows the Wild Luck free-spin and gift-spin popups through a shared loading overlay. For a gift
 * start it first shows an end-of-free-spins popup when an earlier response exists. It credits the
 * balance and shows the gift popup only when that end popup completes, or when there was no
 * earlier response.
 */
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using GiftPopupsComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.GiftPopupsComponent;

namespace BRITEVEX.Machines.Slots.Games.Game46
{
    class WildLuckGiftPopupsComponent : GiftPopupsComponent
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly WildLuckEndFreespinPopupComponent _endFreespinPopup;
        private readonly MachinesUIFactory _machinesUIFactory;
        private readonly GameSession _gameSession;

        public WildLuckGiftPopupsComponent(
            UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            WildLuckEndFreespinPopupComponent endFreespinPopup,
            MachinesUIFactory machinesUIFactory,
            GameSession gameSession,
            CommandFactory commandFactory)
            : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _endFreespinPopup = endFreespinPopup;
            _machinesUIFactory = machinesUIFactory;
            _gameSession = gameSession;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Sets the view context only after the base class has finished its own initialization.
            SetViewContext(GameViewContext);
        }

        protected override async Task ShowFreeSpinsLeftPopup(int count)
        {
            // The text is filled in by WithText before the popup is shown, and the count comes
            // straight from the caller.
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _machinesUIFactory
                .CreateAndInitialize<WildLuckGiftRestorePopup>(ResourceManager)
                .WithText(
                    $"You've won {count} free spins you haven't played yet!\r\n\r\n" +
                    "When the feature ends, your gift will be awarded!"));
        }

        protected override async Task ShowGiftSpinsLeftPopup(int count)
        {
            // Both responses are read once at entry, so later state-machine changes while a popup
            // is open do not change which branch runs.
            var current = StateMachine.MakeRequest.CurrentResponse;
            var hasPrevious = StateMachine.MakeRequest.PreviousResponse != null;
            // Stays null when there is no previous response; the short-circuit in the check below
            // keeps it from being read then.
            OperationResult<Evtero.Unit> result = null;

            if (hasPrevious)
            {
                result = await this.CreateAndShowPopup(_loadingOverlayFactory, () => _endFreespinPopup.CreateEndFreespinPopup(current));
            }

            if (!hasPrevious || result.IsCompleted)
            {
                // Adds the response's FreeSpinsAmount to the session balance before the gift popup
                // appears. It is skipped entirely if the end popup did not complete.
                _gameSession.Balance += current.FreeSpinsAmount;

                await this.CreateAndShowPopup(_loadingOverlayFactory,
                    () => _machinesUIFactory
                        .CreateAndInitialize<WildLuckGiftRestorePopup>(ResourceManager)
                        .WithText(
                            $"Your {count} free spins gift begins now!\r\n\r\n" +
                            "Gifted free spins\r\n" +
                            "multiplier: *1."));
            }
        }
    }
}

/*
 * Presents the bottom-panel paytable button and opens the paytable when it is clicked. The
 * constructor picks the mode: one keeps the slot component, UI factory and overlay factory and
 * shows a PaytablePopup itself, the other keeps only an event dispatcher and sends an
 * OpenPayTableEvent instead. Both subscribe OnPaytableClick to the button, and Dispose removes
 * that handler. Item holds the panel item the factory made for the button.
 */
using System;
using JetBrains.Annotations;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Controllers.Scenes.CoinGame;
using BRITEVEX.Machines.Slots.Components.PayTable;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    internal class PaytablePresenter : IBottomPanelButtonsPresenter
    {
        private readonly IPaytableButton _paytableButton;
        private readonly BottomPanelSounds _bottomPanelSounds;
        private readonly SlotComponentBase _component;
        private readonly MachinesUIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly ISlotEventDispatcher _slotEventDispatcher;

        public PaytablePresenter(BottomPanelItemFactory factory,
            IPaytableButton paytableButton,
            BottomPanelSounds bottomPanelSounds,
            SlotComponentBase component,
            MachinesUIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory)
        {
            Item = factory.Create(paytableButton);
            _paytableButton = paytableButton;
            _bottomPanelSounds = bottomPanelSounds;
            _component = component;
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;

            _paytableButton.PaytableClick += OnPaytableClick;
        }

        /// <summary>
        /// This constructor leaves the component, UI factory and overlay factory null, so clicks
        /// must leave through the dispatcher branch.
        /// </summary>
        public PaytablePresenter(BottomPanelItemFactory factory,
            IPaytableButton paytableButton,
            BottomPanelSounds bottomPanelSounds,
            ISlotEventDispatcher slotEventDispatcher)
        {
            Item = factory.Create(paytableButton);
            _paytableButton = paytableButton;
            _bottomPanelSounds = bottomPanelSounds;
            _slotEventDispatcher = slotEventDispatcher;

            _paytableButton.PaytableClick += OnPaytableClick;
        }

        public void Dispose()
        {
            // While subscribed, the button's event holds a reference to this presenter and would
            // keep calling it after disposal.
            _paytableButton.PaytableClick -= OnPaytableClick;
        }

        protected virtual async void OnPaytableClick()
        {
            _bottomPanelSounds.OnPaytableClick();

            // The dispatcher is set only by the second constructor, so its presence selects the
            // mode; the click sound plays in both.
            if (_slotEventDispatcher != null)
            {
                _slotEventDispatcher.Dispatch(new OpenPayTableEvent());
                return;
            }

            // CreateAndShowPopup receives a builder delegate together with the loading overlay
            // factory, and the view context is switched to the game view before it runs.
            _component.SetViewContext(_component.GameViewContext);
            await _component.CreateAndShowPopup(_loadingOverlayFactory, () =>
            {
                return _uiFactory.CreateAndInitialize<PaytablePopup>(_component.ResourceManager)
                    .WithSoundsScene(_component.GameEnvironment.Sounds);
            });
        }

        public BottomPanelItem Item { get; private set; }
    }
}

/*
 * Opens this game's promo-aware paytable popup from the bottom-panel paytable button. It keeps its
 * own copies of the dependencies because the base presenter's fields are private, and it is built
 * through the base constructor that takes the component and UI factory, so the base
 * event-dispatcher branch plays no part in its click handling. The promo flag given at
 * construction is passed to every popup it creates.
 */
using JetBrains.Annotations;
using SYDENOR.Common;
using SYDENOR.Common.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Controllers.Scenes.CoinGame;

namespace BRITEVEX.Machines.Slots.Games.Game323
{
    [UsedImplicitly]
    internal class CelticShoresPaytablePresenter : PaytablePresenter
    {
        private readonly BottomPanelSounds _bottomPanelSounds;
        private readonly SlotComponentBase _component;
        private readonly MachinesUIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly bool _isBigVideoPromoEnabled;

        public CelticShoresPaytablePresenter(BottomPanelItemFactory factory, IPaytableButton paytableButton, BottomPanelSounds bottomPanelSounds, SlotComponentBase component, MachinesUIFactory uiFactory, IOverlayFactory loadingOverlayFactory, bool isBigVideoPromoEnabled)
            : base(factory, paytableButton, bottomPanelSounds, component, uiFactory, loadingOverlayFactory)
        {
            _bottomPanelSounds = bottomPanelSounds;
            _component = component;
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _isBigVideoPromoEnabled = isBigVideoPromoEnabled;
        }

        /// <summary>
        /// Async void, so exceptions from popup creation are not returned to whatever raised the
        /// click event.
        /// </summary>
        protected override async void OnPaytableClick()
        {
            _bottomPanelSounds.OnPaytableClick();

            // The view context is set before the popup is made, and the builder runs the fluent
            // steps in order: create and initialize, apply promo paging, then attach the close
            // sound.
            _component.SetViewContext(_component.GameViewContext);
            await _component.CreateAndShowPopup(_loadingOverlayFactory, () =>
            {
                return _uiFactory.CreateAndInitialize<CelticShoresPaytablePopup>(_component.ResourceManager)
                    .WithPromoEnabled(_isBigVideoPromoEnabled)
                    .WithSoundsScene(_component.GameEnvironment.Sounds);
            });
        }
    }
}

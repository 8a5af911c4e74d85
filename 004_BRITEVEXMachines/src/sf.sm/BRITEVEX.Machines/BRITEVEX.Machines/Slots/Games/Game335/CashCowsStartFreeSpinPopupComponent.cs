/*
 * Builds this game's start popup with a horizontal offset taken from viewport offset events, and
 * on narrow screens a fixed popup scene scale. Each event overwrites the stored offset, and every
 * popup created afterwards reads it.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Operations;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Utils;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Games.Game335
{
    class CashCowsStartFreeSpinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        private readonly MachinesEventAggregator _eventAggregator;
        private readonly ScreenController _screenController;
        private float _offset;
        
        public CashCowsStartFreeSpinPopupComponent(IOverlayFactory loadingOverlayFactory,
            MachinesUIFactory uiFactory, MachinesEventAggregator eventAggregator, ScreenController screenController) 
            : base(loadingOverlayFactory, uiFactory)
        {
            _eventAggregator = eventAggregator;
            _screenController = screenController;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The lambda receives the component as its o argument instead of capturing this.
            _eventAggregator.ViewPortOffsetReplay.WeakSubscribe(this,
                (o, p) => o.CheckTournamania(p));
        }

        private void CheckTournamania(float f)
        {
            // Keeps half the reported value; for example 120 becomes 60, which the popup adds to
            // its root position.
            _offset = f * 0.5f;
        }

        protected override Popup<Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            bool isAdditional = IsAdditionalFreespins(current, previous);

            // WithOffset must come before WithParams, because for additional spins WithParams
            // subtracts the same offset again. The cast is needed because the chained methods
            // return the base popup type.
            var popup = (CashCowsStartFreeSpinPopup)_uiFactory.CreateAndInitialize<CashCowsStartFreeSpinPopup>(ResourceManager)
                .WithOffset(_offset)
                .WithParams(isAdditional)
                .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous));
            // Screens whose ratio is at or below the 4:3 ratio get the popup scene scale set to 1,
            // and it is restored when the popup is disposed.
            if (_screenController.ScreenRatio.Ratio <= AspectRatio.Aspect4X3.Ratio)
                popup.FixScale(Scenes.PopupsScene, 1.0f);
            return popup;
        }
    }
}

/*
 * Game-specific start-free-spins popup that is shifted sideways. The component subscribes to
 * viewport offset values from the event aggregator and stores half of the latest value. When
 * CreatePopup builds the popup, it applies that shift to the root position before setting the
 * additional-freespins flag and the spin count.
 */
using Evtero;
using Evtero.Arithmetics;
using Evtero.EntitiesV2;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Games.Game303
{
    internal class ChiliLocoStartFreeSpinPopup : StartFreeSpinPopup
    {
        private readonly SceneObject _rootSceneObject;

        public ChiliLocoStartFreeSpinPopup(SceneObject rootSceneObject)
            :base(rootSceneObject)
        {
            _rootSceneObject = rootSceneObject;
        }

        /// <summary>
        /// Adds the offset to X only, relative to the current position, so each call moves the
        /// popup again. It returns the base type so that the base builder calls can chain.
        /// </summary>
        public StartFreeSpinPopup WithOffset(float offset)
        {
            _rootSceneObject.Model.Position += new Vector2D(offset, 0f);

            return this;
        }
    }

    internal class ChiliLocoStartFreeSpinPopupComponent : AdditionalStartFreespinPopupComponent
    {
        private readonly MachinesEventAggregator _eventAggregator;
        private float _offset;

        public ChiliLocoStartFreeSpinPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory, MachinesEventAggregator eventAggregator)
            :base(loadingOverlayFactory, uiFactory)
        {
            _eventAggregator = eventAggregator;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The weak subscription passes each offset value received to CheckTournamania.
            _eventAggregator.ViewPortOffsetReplay.WeakSubscribe(this, (o, f) => o.CheckTournamania(f));
        }

        private void CheckTournamania(float f)
        {
            // Keeps half the offset, so a value of 120 shifts the popup by 60.
            _offset = f * 0.5f;
        }

        protected override SYDENOR.Common.UI.Popup<Unit> CreatePopup(SpinResponseEx current, SpinResponseEx previous)
        {
            var isAdditionalFreespins = IsAdditionalFreespins(current, previous);

            // The popup is shifted before its parameters are set, using the last offset received,
            // or zero if none has arrived.
            return _uiFactory
                .CreateAndInitialize<ChiliLocoStartFreeSpinPopup>(ResourceManager)
                .WithOffset(_offset)
                .WithParams(isAdditionalFreespins)
                .WithFreespinCount(CalculateFreeSpinsQuantity(current, previous));
        }
    }
}

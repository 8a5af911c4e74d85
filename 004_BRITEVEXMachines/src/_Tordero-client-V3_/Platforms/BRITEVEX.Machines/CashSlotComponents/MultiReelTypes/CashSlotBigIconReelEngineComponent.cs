/*
 * Reel engine component for cash slot big icons that links its big icon enumerator back to itself.
 * The enumerator arrives typed as CashSlotBigIconsMultiEngineIconEnumeratorComponent and is kept
 * in a second field. During initialization the engine assigns itself to the enumerator before base
 * initialization runs.
 */
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FakeReels.BigIcons;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes
{
    public class CashSlotBigIconReelEngineComponent : CashSlotReelEngineComponent
    {
        /// <summary>
        /// The same instance given to the base constructor, kept here with its concrete type so
        /// ReelEngineComponent can be set.
        /// </summary>
        private readonly CashSlotBigIconsMultiEngineIconEnumeratorComponent _bigIconEnumeratorComponent;

        public CashSlotBigIconReelEngineComponent(
            Game game,
            MultiEngineReelConfigComponent configComponent,
            CashSlotBigIconsMultiEngineIconEnumeratorComponent iconEnumeratorComponent,
            MultiEngineIconRenderObjectComponent iconRenderObjectComponent,
            MultiEngineAnimIconRenderObjectComponent animIconRenderObjectComponent,
            IconModelComponent iconModelComponent)
            : base(game, configComponent, iconEnumeratorComponent, iconRenderObjectComponent, animIconRenderObjectComponent, iconModelComponent)
        {
            _bigIconEnumeratorComponent = iconEnumeratorComponent;
        }

        protected override void OnInitialize()
        {
            // Set before base.OnInitialize so the enumerator already has its engine if base
            // initialization uses it.
            _bigIconEnumeratorComponent.ReelEngineComponent = this;
            base.OnInitialize();
        }
    }
}

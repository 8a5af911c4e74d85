/*
 * Chooses which popup data a free fall respin recovery shows. The choice depends on whether the
 * recovered response carries free spins.
 */
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Fsm;
using SYDENOR.Common.Model.WindowMessage;
using SYDENOR.Common.View;
using UIFactory = BRITEVEX.Shared.UIFactory;
using IOverlayFactory = BRITEVEX.Shared.Common.Views.Overlays.IOverlayFactory;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.EventBusExtensions.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Popups.Entity.Model;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.DelayedActionComponents;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents
{
    internal class FreeFallRespinRecoveryComponent : RespinRecoveryComponent
    {
        public FreeFallRespinRecoveryComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory)
            : base(uiFactory, loadingOverlayFactory)
        {
        }

        protected override Tuple<string, string, string> CollectPopupData(SpinResponseEx response)
        {
            // A TotalFreeSpins of zero picks the regular spin data set. Any other value, for
            // example 3, picks the free spin set.
            return response.TotalFreeSpins == 0
                ? RegularSpinDataSet
                : FreeSpinDataSet;
        }
    }
}

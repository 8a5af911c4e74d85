/*
 * Opens the start-free-spins popup when a respin hands off to free spins. The handler is attached
 * to RespinToFreeSpin.Triggered on start and detached on stop. It compares the current and
 * previous responses of the MakeRequest state.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Views.Overlays;
using Evtero.Events;

namespace BRITEVEX.Machines.Slots.Games.Game298
{
    class CrystalSpellsStartFreeSpinsPopupComponent : AdditionalStartFreespinPopupComponent
    {
        public CrystalSpellsStartFreeSpinsPopupComponent(IOverlayFactory loadingOverlayFactory, MachinesUIFactory uiFactory) : base(loadingOverlayFactory, uiFactory)
        { }

        protected override void OnStart()
        {
            ((FreeFallGameStateMachine<SpinResponseEx>)StateMachine).RespinToFreeSpin.Triggered += OnRespinToFreespins;
        }

        void OnRespinToFreespins(Event obj)
        {
            SpinResponseEx currentResponse = StateMachine.MakeRequest.CurrentResponse;
            SpinResponseEx prevResponse = StateMachine.MakeRequest.PreviousResponse;

            if (prevResponse != null)
            {
                // A start means the previous response had no free spins or the total has changed.
                // Previous 10 and current 15 counts as a start, while previous and current both at
                // 10 does not.
                var isStartFreespins = prevResponse.TotalFreeSpins == 0 || (prevResponse.TotalFreeSpins != 0 && currentResponse.TotalFreeSpins != prevResponse.TotalFreeSpins);

                if (isStartFreespins)
                {
                    OnStartFreespins(currentResponse, prevResponse);
                }
            }
        }

        protected override void OnStop()
        {
            ((FreeFallGameStateMachine<SpinResponseEx>)StateMachine).RespinToFreeSpin.Triggered -= OnRespinToFreespins;
        }
    }
}

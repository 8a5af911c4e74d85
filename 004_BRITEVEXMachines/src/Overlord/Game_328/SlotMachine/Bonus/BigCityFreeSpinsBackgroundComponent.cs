/*
 * Extends the base free-spins background so that entering the BeginGiftSpins state sets the
 * regular spin background. The handler is removed on stop so that restarts do not stack it.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Lib.Helpers;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game328
{
    class BigCityFreeSpinsBackgroundComponent : FreeSpinsBackgroundComponent
    {
        protected override void OnStart()
        {
            base.OnStart();
            StateMachine.BeginGiftSpins.Entered += SetRegularSpinBg;
        }

        protected override void OnStop()
        {
            base.OnStop();
            StateMachine.BeginGiftSpins.Entered -= SetRegularSpinBg;
        }
    }
}

/*
 * Switches the icon enumerator's spin strips by game mode. Entering free spins uses strips built
 * from the free spin config, while entering gift or regular spins restores the strips from the
 * start game response.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.States;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game302
{
    class KittyBootsIconEnumeratorComponent: IconEnumeratorComponent
    {
        private List<List<int>> freespinSpinedReels = new List<List<int>>(); 
        protected override void OnStart()
        {
            GameEnvironment.GameStateMachine.FreeSpin.Entered += ChangeSpinedReelsToFree;
            GameEnvironment.GameStateMachine.GiftSpin.Entered += ChangeSpinedReelsToRegular;
            GameEnvironment.GameStateMachine.RegularSpin.Entered += ChangeSpinedReelsToRegular;

            // Transposes the config: list i gathers the i-th element of every config entry, so
            // [[a,b],[c,d],[e,f]] becomes [[a,c,e],[b,d,f]]. The first entry's length sets how
            // many lists are built, so every entry needs at least that many elements.
            for (int i = 0; i < GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels[0].Count(); i++)
            {
                freespinSpinedReels.Add(GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels.Select(spinedReel => spinedReel[i]).ToList());
            }
			
            base.OnStart();
        }

        void ChangeSpinedReelsToRegular()
        {
            GameEnvironment.IconEnumerator.SetSpinedReels(StartGameResponse.SpinedReels);
        }
        void ChangeSpinedReelsToFree()
        {
            GameEnvironment.IconEnumerator.SetSpinedReels(freespinSpinedReels);
        }
        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.FreeSpin.Entered -= ChangeSpinedReelsToFree;
            GameEnvironment.GameStateMachine.GiftSpin.Entered -= ChangeSpinedReelsToRegular;
            GameEnvironment.GameStateMachine.RegularSpin.Entered -= ChangeSpinedReelsToRegular;

            base.OnStop();
        }
    }
}

/*
 * Switches the icon enumerator's reel strips as the state machine enters spin states. Entering
 * free spins uses a modified copy of the start game strips, and entering gift or regular spins
 * restores the originals. OnStart builds the free spin copy and attaches the handlers; OnStop
 * detaches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game336
{
    internal class WizardOfLuckIconEnumeratorComponent : IconEnumeratorComponent
    {
        private readonly List<List<int>> _freespinSpinedReels = new List<List<int>>();

        protected override void OnStart()
        {
            GameEnvironment.GameStateMachine.FreeSpin.Entered += ChangeSpinedReelsToFree;
            GameEnvironment.GameStateMachine.GiftSpin.Entered += ChangeSpinedReelsToRegular;
            GameEnvironment.GameStateMachine.RegularSpin.Entered += ChangeSpinedReelsToRegular;

            _freespinSpinedReels.AddRange(StartGameResponse.SpinedReels);
            //prepare free spin reels
            var rnd = new Random();
            for (int i = 0; i < _freespinSpinedReels.Count; i++)
            {
                // Each icon in LowIcons or equal to 12 becomes a random id from 3 to 7, since Next
                // excludes its upper bound. Select builds new lists, so the start response strips
                // stay unchanged.
                _freespinSpinedReels[i] = _freespinSpinedReels[i].Select(r => WizardOfLuckConstants.LowIcons.Contains(r) || r == 12 ? rnd.Next(3, 8) : r).ToList();
            }
        }

        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.FreeSpin.Entered -= ChangeSpinedReelsToFree;
            GameEnvironment.GameStateMachine.GiftSpin.Entered -= ChangeSpinedReelsToRegular;
            GameEnvironment.GameStateMachine.RegularSpin.Entered -= ChangeSpinedReelsToRegular;
        }

        private void ChangeSpinedReelsToRegular()
        {
            GameEnvironment.IconEnumerator.SetSpinedReels(StartGameResponse.SpinedReels);
        }

        private void ChangeSpinedReelsToFree()
        {
            GameEnvironment.IconEnumerator.SetSpinedReels(_freespinSpinedReels);
        }
    }
}

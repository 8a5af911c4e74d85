/*
 * Builds two alternate reel-strip sets from the free-spin config when the component starts, then
 * swaps the strips the icon enumerator spins with as the game state changes. Free spins with
 * minigame 1 use the witch set and minigames 3 or 13 use the wizard set. Any other minigame, and
 * entering a regular spin, restore the start-game strips. The handlers are attached in OnStart and
 * removed in OnStop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.GameStateMachine;
using ReelsEngine.RngSystem;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Shared;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    class EnchantedOzIconEnumeratorComponent: IconEnumeratorComponent
    {
        /// <summary>
        /// Filled once in OnStart and never cleared; each inner list takes one position from every
        /// configured free-spin strip.
        /// </summary>
        private readonly List<List<int>> _witchSpinedReels = new List<List<int>>();
        private readonly List<List<int>> _wizardSpinedReels = new List<List<int>>();

        protected override void OnStart()
        {
            GameEnvironment.GameStateMachine.FreeSpin.ParamedEntered += ChangeSpinedReelsToFree;
            GameEnvironment.GameStateMachine.RegularSpin.Entered += ChangeSpinedReelsToRegular;

            // An unseeded Random, so the replacement symbols differ on each run but stay fixed
            // while the component lives.
            Random rnd = new Random();
            // The loop runs over the length of the first strip and reads position i of every
            // strip, so all strips must be at least that long. The result is transposed: for
            // example, 3 strips of length 20 give 20 lists of 3.
            for (var i = 0; i < GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels[0].Count(); i++)
            {
                // Witch mapping: 0 and 13 become 1; 19, 18 and 12 become a random value from 5 to
                // 10 (Next's upper bound is exclusive); other values are kept. For example, [0,
                // 13, 18, 7] becomes [1, 1, r, 7].
                _witchSpinedReels.Add(
                    GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels.Select(
                        spinedReel =>
                            (spinedReel[i] != 0 && spinedReel[i] != 13) ? (
                                (spinedReel[i] == 19 || spinedReel[i] == 18 || spinedReel[i] == 12) ?
                                rnd.Next(5, 11) :
                                spinedReel[i]
                            ) : 1).ToList()
                );
                // Wizard mapping mirrors the witch one: 0 and 1 become 13, and the same three
                // values get random replacements.
                _wizardSpinedReels.Add(
                    GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels.Select(
                        spinedReel =>
                            (spinedReel[i] != 0 && spinedReel[i] != 1) ? (
                                (spinedReel[i] == 19 || spinedReel[i] == 18 || spinedReel[i] == 12) ?
                                rnd.Next(5, 11) :
                                spinedReel[i]
                            ) : 13).ToList()
                );
            }

            base.OnStart();
        }

        private void ChangeSpinedReelsToRegular()
        {
            // Restores the strips sent in the start-game response.
            GameEnvironment.IconEnumerator.SetSpinedReels(StartGameResponse.SpinedReels);
        }

        private void ChangeSpinedReelsToFree(SpinResponseEx current, SpinResponseEx previous)
        {
            switch (current.MinigameId)
            {
                case 1: // Witches
                    GameEnvironment.IconEnumerator.SetSpinedReels(_witchSpinedReels);
                    break;

                case 3: // Wizards
                case 13: // Wizards 2
                    GameEnvironment.IconEnumerator.SetSpinedReels(_wizardSpinedReels);
                    break;

                // Emerald free spins and any unlisted minigame use the regular strips.
                case 2: // Emerald
                default:
                    ChangeSpinedReelsToRegular();
                    break;
            }
        }

        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.FreeSpin.ParamedEntered -= ChangeSpinedReelsToFree;
            GameEnvironment.GameStateMachine.RegularSpin.Entered -= ChangeSpinedReelsToRegular;
            base.OnStop();
        }
    }
}

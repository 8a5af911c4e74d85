/*
 * Feeds the icon enumerator this game's reel strips and switches between the regular and
 * free-spins strips as the game state changes. At initialisation it stores both strip sets from
 * the start-game response and plants the sunshine wild on one regular strip. Initial reels that
 * end with the sunshine wild get icon 33 in that slot instead. Handlers subscribed in OnStart are
 * removed in OnStop.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsIconEnumeratorComponent : IconEnumeratorComponent
    {
        private const int LineCount = 4;
        private readonly int[] _lowIcons = { 7, 8, 9, 10, 11, 12 };

        private List<List<int>> _regularSpinedReels = new List<List<int>>();
        private List<List<int>> _freeSpinedReels = new List<List<int>>();
        private int _sunshineWildIndex;
        
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _sunshineWildIndex = Params.WildIcons.First();
            _freeSpinedReels = StartGameResponse.FreeSpinsReels;
            _regularSpinedReels = StartGameResponse.SpinedReels;

            // Skips the first LineCount strips, takes the first later strip that ends in a low
            // icon, and replaces that last icon with the sunshine wild. First throws if no such
            // strip exists.
            var lastSegmentedReel = _regularSpinedReels
                .Skip(LineCount)
                .First(r => _lowIcons.Contains(r.Last()));

            lastSegmentedReel[lastSegmentedReel.Count - 1] = _sunshineWildIndex;
        }

        protected override IIconEnumerator CreateIconEnumerator()
        {
            return new WildSeasonsIconEnumerator(Params.SlotColumns, Params.SlotRows, Params.LongIcons, Params.WildIcons);
        }

        protected override List<List<int>> GetInitialReels()
        {
            var count = StartGameResponse.InitialReels.Count;
            for (var i = 0; i < count; i++)
            {
                var reel = StartGameResponse.InitialReels[i];
                
                // Only a final icon equal to the sunshine wild is replaced; every other position
                // is left as it is.
                if (reel.Last() != _sunshineWildIndex)
                {
                    continue;
                }

                reel[reel.Count - 1] = 33;
            }

            return StartGameResponse.InitialReels;
        }

        protected override List<List<int>> GetSpinedReels()
        {
            return StartGameResponse.SpinedReels;
        }

        protected override void OnStart()
        {
            GameEnvironment.GameStateMachine.FreeSpin.Entered += ChangeSpinedReelsToFree;
            GameEnvironment.GameStateMachine.GiftSpin.Entered += ChangeSpinedReelsToRegular;
            GameEnvironment.GameStateMachine.RegularSpin.Entered += ChangeSpinedReelsToRegular;

            // The Entered events only cover later state changes, so the strips for the current
            // state are set here directly.
            if (GameEnvironment.SlotState.IsFreespins)
            {
                ChangeSpinedReelsToFree();
            }
            else
            {
                ChangeSpinedReelsToRegular();
            }
        }

        private void ChangeSpinedReelsToRegular()
        {
            GameEnvironment.IconEnumerator.SetSpinedReels(_regularSpinedReels);
        }

        private void ChangeSpinedReelsToFree()
        {
            GameEnvironment.IconEnumerator.SetSpinedReels(_freeSpinedReels);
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

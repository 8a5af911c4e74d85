/*
 * Chooses the spun reel strips that the icon enumerator uses, switching between the regular set
 * from the start-game response and a free-spin set built from the game config. General free-spin
 * start and stop switch between the two directly. When MakeRequest or Stop is entered, the set is
 * switched only if the first view reel contains icon index 2 and regular free spins are off. In
 * that case MakeRequest picks the free set and Stop picks the regular one.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game331
{
    internal class BabylonIconEnumeratorComponent : IconEnumeratorComponent
    {
        /// <summary>
        /// This is the icon index that ReplaceSpinedReels looks for on the first view reel.
        /// </summary>
        private const int FirstReelWildIndex = 2;

        private List<List<int>> _regularSpinedReels;
        private List<List<int>> _freeSpinedReels;

        protected override void OnStart()
        {
            base.OnStart();

            var spinedReels = GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels;
            // Arrays longer than the shortest one are cut to its length.
            var length = spinedReels.Min(r => r.Length);

            _freeSpinedReels = new List<List<int>>();
            for (var i = 0; i < length; i++)
            {
                // Entry i collects element i of every config array, so [[1,2,3],[4,5]] becomes
                // [[1,4],[2,5]].
                _freeSpinedReels.Add(spinedReels.Select(r => r[i]).ToList());
            }

            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartGeneralFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopGeneralFreespins;
            GameEnvironment.GameStateMachine.MakeRequest.ParamedEntered += MakeRequestOnEntered;
            GameEnvironment.GameStateMachine.Stop.ParamedEntered += StopOnEntered;
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartGeneralFreespins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopGeneralFreespins;
            GameEnvironment.GameStateMachine.MakeRequest.ParamedEntered -= MakeRequestOnEntered;
            GameEnvironment.GameStateMachine.Stop.ParamedEntered -= StopOnEntered;
        }

        private void StopOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            ReplaceSpinedReels(current, _regularSpinedReels);
        }

        private void MakeRequestOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            ReplaceSpinedReels(current, _freeSpinedReels);
        }

        private void ReplaceSpinedReels(SpinResponse current, List<List<int>> newSpinedReels)
        {
            // ViewReels[0] holds the icons visible on the first reel.
            if (current.ViewReels[0].Contains(FirstReelWildIndex) && !GameEnvironment.SlotState.IsRegularFreespins)
            {
                GameEnvironment.IconEnumerator.SetSpinedReels(newSpinedReels);
            }            
        }

        private void OnStopGeneralFreespins(SpinResponseEx obj)
        {
            GameEnvironment.IconEnumerator.SetSpinedReels(_regularSpinedReels);
        }

        private void OnStartGeneralFreespins(SpinResponseEx obj)
        {
            GameEnvironment.IconEnumerator.SetSpinedReels(_freeSpinedReels);
        }

        protected override List<List<int>> GetSpinedReels()
        {
            // The list is cached on the first call, and later calls return that same list.
            return _regularSpinedReels ?? (_regularSpinedReels = StartGameResponse.SpinedReels);
        }
    }
}

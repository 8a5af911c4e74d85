/*
 * Supplies the icon enumerator with fake reel strips and splices each spin's real view reels into
 * them. Regular and free-spin strips come from the start-game response and are copied on each
 * switch to a free, gift or regular spin state. When a request gets its response, the current
 * strips are saved. Each reel's real icons are then written at a random offset, and the saved copy
 * is restored once the last reel stops.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.StateMachine.States.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Components.IconsEnumerator;
using BRITEVEX.Machines.Slots.Games.Common.Extensions;

namespace BRITEVEX.Machines.Slots.Components
{
    public class SmartFakeReelsIconEnumeratorComponent : IconEnumeratorComponent
    {
        /// <summary>
        /// Its Random picks the offset where the real icons are spliced in.
        /// </summary>
        protected readonly Game Game;
        
        /// <summary>
        /// Snapshot taken just before the splice, restored when the last reel stops. Indexing is
        /// [line][reel].
        /// </summary>
        protected List<List<int>> SavedFakeReels;
        /// <summary>
        /// The grid last handed to the icon enumerator; AssignFakeReels keeps it in sync.
        /// </summary>
        protected List<List<int>> CurrentFakeReels;
        protected List<List<int>> FreeSpinFakeReels;
        protected List<List<int>> RegularSpinFakeReels;
        
        protected int LastReelIndex;

        public SmartFakeReelsIconEnumeratorComponent(Game game)
        {
            Game = game;
        }

        protected override void OnInitialize()
        {
            LastReelIndex = GameEnvironment.ReelConfig.ReelCount - 1;
            FreeSpinFakeReels = GetFreeSpinFakeReels();
            RegularSpinFakeReels = GetRegularSpinFakeReels();
            // The enumerator must exist before ChangeFakeReelsToRegular, because AssignFakeReels
            // pushes the strips into it.
            GameEnvironment.IconEnumerator = CreateIconEnumerator();
            ChangeFakeReelsToRegular();
            GameEnvironment.IconEnumerator.SetInitialReels(GetInitialReels());
            
        }
        protected virtual List<List<int>> GetRegularSpinFakeReels()
        {
            return StartGameResponse.SpinedReels;
        }

        protected virtual List<List<int>> GetFreeSpinFakeReels()
        {
            return StartGameResponse.FreeSpinsReels;
        }

        protected override void OnStart()
        {
            base.OnStart();
            ActivateSubscription();
        }

        protected override void OnStop()
        {
            base.OnStop();
            DeactivateSubscription();
        }

        protected virtual void ActivateSubscription()
        {
            GameEnvironment.GameStateMachine.FreeSpin.Entered += ChangeFakeReelsToFree;
            GameEnvironment.GameStateMachine.GiftSpin.Entered += ChangeFakeReelsToRegular;
            GameEnvironment.GameStateMachine.RegularSpin.Entered += ChangeFakeReelsToRegular;
            StateMachine.MakeRequest.ParamedEntered += InjectWinTapes;
            GameEnvironment.ReelEngine.ReelStoped += RestoreFakeReels;
        }

        protected virtual void DeactivateSubscription()
        {
            GameEnvironment.GameStateMachine.FreeSpin.Entered -= ChangeFakeReelsToFree;
            GameEnvironment.GameStateMachine.GiftSpin.Entered -= ChangeFakeReelsToRegular;
            GameEnvironment.GameStateMachine.RegularSpin.Entered -= ChangeFakeReelsToRegular;
            StateMachine.MakeRequest.ParamedEntered -= InjectWinTapes;
            GameEnvironment.ReelEngine.ReelStoped -= RestoreFakeReels;
        }

        protected void ChangeFakeReelsToFree()
        {
            // Works on a copy, so later splicing never alters the free-spin source strips.
            AssignFakeReels(CopyReels(FreeSpinFakeReels));
        }

        protected void ChangeFakeReelsToRegular()
        {
            AssignFakeReels(CopyReels(RegularSpinFakeReels));
        }

        protected virtual void InjectWinTapes(SpinResponseEx current, SpinResponseEx previous)
        {
            // The snapshot is taken before the in-place edits below, so RestoreFakeReels can
            // return the unspliced strips.
            SavedFakeReels = CopyReels(CurrentFakeReels);
            for (var reelIndex = 0; reelIndex < current.ViewReels.Count; reelIndex++)
            {
                var reelTape = current.ViewReels[reelIndex];
                var linesCount = GetLinesCount(CurrentFakeReels, reelIndex) - reelTape.Count;
                var offsetIndex = Game.Random.Next(0, linesCount);
                for (var iconIndex = 0; iconIndex < reelTape.Count; iconIndex++)
                {
                    CurrentFakeReels[iconIndex + offsetIndex][reelIndex] = reelTape[iconIndex];
                }
            }
            // CurrentFakeReels was edited in place; passing it again hands the spliced grid to the
            // enumerator.
            AssignFakeReels(CurrentFakeReels);
        }
        
        protected virtual List<List<int>> CopyReels(List<List<int>> reels)
        {
            return Games.Common.ReelsProbe.CopyReels(reels);
        }

        protected int GetLinesCount(List<List<int>> fakeReels, int reelIndex)
        {
            // Counts lines from the top only while each line is long enough to hold this reel, so
            // a short line ends the count even if longer lines follow.
            return fakeReels.TakeWhile(t => reelIndex < t.Count).Count();
        }

        protected void AssignFakeReels(List<List<int>> newFakeReels)
        {
            // The field and the enumerator receive the same list in one step.
            GameEnvironment.IconEnumerator.SetSpinedReels(CurrentFakeReels = newFakeReels);
        }

        protected virtual void RestoreFakeReels(int reelIndex)
        {
            // Only the last reel's stop restores, so the spliced icons stay in place while any
            // earlier reel is still spinning.
            if (reelIndex == LastReelIndex)
            {
                AssignFakeReels(SavedFakeReels);
            }
        }
    }
}

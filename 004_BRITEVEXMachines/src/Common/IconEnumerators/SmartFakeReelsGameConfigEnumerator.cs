/*
 * Keeps fake reels for the icon enumerator to spin through and splices each spin's view reels into
 * them. The component copies the regular or free-spin reels into CurrentFakeReels and pushes them
 * to the enumerator through AssignFakeReels. When a request begins, it saves a copy and applies
 * optional corrections. Once the request is made, it writes the response's view icons into random
 * rows. When the reels stop, it restores the saved copy. SmartFakeReelsGameConfigEnumerator serves
 * mapped win positions from the win tapes and other positions from the spun reels.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.BaseGame.StateMachine.States;

namespace BRITEVEX.Machines.Slots.Games.Common.IconEnumerators {
  internal class SmartFakeReelsGameConfigEnumerator : DefaultIconEnumerator {
    public SmartFakeReelsGameConfigEnumerator(int reelCount, int lineCount) : base(reelCount, lineCount) { }

    /// <summary>
    /// While no spun reels are set, this method returns 0.
    /// </summary>
    public override int GetNext(int reelIndex, uint enumerationIndex) {
      if (_spinedReels.Count > 0) {
        var winIndex = -1;
        if (_mappedWinIndex[reelIndex] != null) {
          winIndex = Array.FindIndex(_mappedWinIndex[reelIndex], arg => arg == enumerationIndex);
        }

        if (winIndex != -1) {
          return _winTapes[reelIndex][winIndex];
        } 

        // Wraps the index into the reel's length. For example, 45 on a 20-icon reel gives 5.
        var newIndex = (int)(enumerationIndex % _spinedReels[reelIndex].Count);
        if (reelIndex < _spinedReels[reelIndex].Count) {
          return _spinedReels[reelIndex][newIndex];
        }
      }

      return 0;
    }
  }

  public class SmartFakeReelsGameConfigIconEnumeratorComponent : GameConfigIconEnumeratorComponent {
    protected List<List<int>> SavedFakeReels;
    protected List<List<int>> CurrentFakeReels;
    protected readonly Random GameRandom;

    public SmartFakeReelsGameConfigIconEnumeratorComponent(Evtero.Game game) {
      GameRandom = game.Random;
    }

    protected override void OnInitialize() {
      base.OnInitialize();
      // Works on a copy so that later injections leave RegularSpinReels unchanged.
      CurrentFakeReels = CopyData(RegularSpinReels);
    }

    protected override void OnStart() {
      base.OnStart();
      AdditionalSubscribe();
    }

    protected override void OnStop() {
      AdditionalUnsubscribe();
      base.OnStop();
    }

    protected override IIconEnumerator CreateIconEnumerator() {
      return new SmartFakeReelsGameConfigEnumerator(Params.SlotColumns, Params.SlotRows);
    }
    
    protected override List<List<int>> GetInitialReels() {
      return StartGameResponse.InitialReels;
    }

    protected override void OnStartFreeSpins(SpinResponseEx response) {
      AssignFakeReels(CopyData(FreeSpinReels));
    }

    protected override void OnStopFreeSpins(SpinResponseEx response) {
      AssignFakeReels(CopyData(RegularSpinReels));
    }

    protected virtual void AdditionalSubscribe() {
      StateMachine.BeginMakeRequest.ParamedEntering += PreInjectWinTapes;
      StateMachine.MakeRequest.ParamedEntered += InjectWinTapes;
      GameEnvironment.ReelEngine.SlotsStoped += ReelEngineOnSlotsStoped;
    }

    protected virtual void AdditionalUnsubscribe() {
      StateMachine.BeginMakeRequest.ParamedEntering -= PreInjectWinTapes;
      StateMachine.MakeRequest.ParamedEntered -= InjectWinTapes;
      GameEnvironment.ReelEngine.SlotsStoped -= ReelEngineOnSlotsStoped;
    }

    /// <summary>
    /// Saves an independent copy first, so the injection that follows changes only CurrentFakeReels
    /// and the saved reels can be restored when the slots stop.
    /// </summary>
    protected virtual void PreInjectWinTapes(SpinResponseEx current, SpinResponseEx previous) {
      SavedFakeReels = CopyData(CurrentFakeReels);
      DoCorrectFakeReelsIcons(current.ViewReels);
      AssignFakeReels(CurrentFakeReels);
    }

    protected virtual void InjectWinTapes(SpinResponseEx current, SpinResponseEx previous) {
      DoCorrectFakeReelsIcons(current.ViewReels);
      DoInjectViewReelsInFakeReels(current.ViewReels);
      AssignFakeReels(CurrentFakeReels);
    }

    /// <summary>
    /// After this call, CurrentFakeReels and SavedFakeReels are the same list until the next
    /// PreInjectWinTapes copies it.
    /// </summary>
    protected virtual void ReelEngineOnSlotsStoped() {
      AssignFakeReels(SavedFakeReels);
    }

    /// <summary>
    /// The list is stored as is, not copied.
    /// </summary>
    protected void AssignFakeReels(List<List<int>> newFakeReels) {
      CurrentFakeReels = newFakeReels;
      GameEnvironment.IconEnumerator.SetSpinedReels(newFakeReels);
    }

    protected void DoCorrectFakeReelsIcons(List<List<int>> responseViewReels) {
      for (var i = 0; i < responseViewReels.Count; i++) {
        var reelIndex = i;
        if (ShouldCorrectFakeReel(reelIndex)) {
          CorrectFakeReelIcons(reelIndex);
        }
      }
    }

    protected virtual void DoInjectViewReelsInFakeReels(List<List<int>> responseViewReels) {
      var targetLineIndexes = CollectLinesIndexesForInject(responseViewReels);
      for (var i = 0; i < responseViewReels.Count; i++) {
        var currentReel = i;
        var viewReelIcons = responseViewReels[currentReel];
        InjectFakeReel(currentReel, targetLineIndexes, viewReelIcons);
      }
    }

    /// <summary>
    /// Draws one row per view row from the first fake reel's length, and the same rows serve every
    /// reel. Rows are drawn independently, so two view rows can land on one row; the later icon is
    /// the one kept.
    /// </summary>
    protected virtual int[] CollectLinesIndexesForInject(List<List<int>> responseViewReels) {
      var linesCount = GetLinesCount(CurrentFakeReels);
      var viewReelLinesCount = GetLinesCount(responseViewReels);
      var targetLineIndexes = new int[viewReelLinesCount];
      for (var i = 0; i < viewReelLinesCount; i++) {
        targetLineIndexes[i] = GameRandom.Next(linesCount);
      }
      return targetLineIndexes;
    }

    /// <summary>
    /// Expects targetLineIndexes to have an entry for each icon of this view reel.
    /// </summary>
    protected virtual void InjectFakeReel(int currentReel, int[] targetLineIndexes, List<int> viewReelIcons) {
      for (var iconIndex = 0; iconIndex < viewReelIcons.Count; iconIndex++) {
        CurrentFakeReels[currentReel][targetLineIndexes[iconIndex]] = viewReelIcons[iconIndex];
      }
    }

    /// <summary>
    /// Returns false here, so DoCorrectFakeReelsIcons does nothing unless a subclass overrides this
    /// method and CorrectFakeReelIcons.
    /// </summary>
    protected virtual bool ShouldCorrectFakeReel(int reelIndex) {
      return false;
    }

    protected virtual void CorrectFakeReelIcons(int reelIndex) { }

    /// <summary>
    /// Reads only the first reel and fails on an empty list.
    /// </summary>
    protected int GetLinesCount(List<List<int>> fakeReels) {
      return fakeReels[0].Count;
    }

    /// <summary>
    /// Copies each reel into a new list, so edits to the result do not reach the source.
    /// </summary>
    protected List<List<int>> CopyData(List<List<int>> iconIndexes) {
      var result = new List<List<int>>();
      for (int i = 0; i < iconIndexes.Count; i++) {
        var iconChain = new List<int>(iconIndexes[i]);
        result.Add(iconChain);
      }
      return result;
    }

    /// <summary>
    /// Takes count consecutive icons from one random start shared by all reels, wrapping once past
    /// the first reel's length. For example, length 10, start 8 and count 4 give positions 8, 9, 0
    /// and 1.
    /// </summary>
    protected List<List<int>> CopyData(List<List<int>> iconIndexes, int count) {
      var result = new List<List<int>>();
      var startIndex = GameRandom.Next(iconIndexes[0].Count);
      for (int i = 0; i < iconIndexes.Count; i++) {
        var iconChain = new List<int>();
        for (int j = 0; j < count; j++) {
          var index = startIndex + j;
          if (index >= iconIndexes[0].Count) {
            index -= iconIndexes[0].Count;
          }
          iconChain.Add(iconIndexes[i][index]);
        }
        result.Add(iconChain);
      }
      return result;
    }

    protected List<int> CopyData(List<int> iconIndexes) {
      return new List<int>(iconIndexes);
    }
  }
}

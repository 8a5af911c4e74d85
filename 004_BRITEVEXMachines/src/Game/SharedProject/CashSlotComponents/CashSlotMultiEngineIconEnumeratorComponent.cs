/*
 * Builds the fake reel strips that spin in a multi-engine cash slot and keeps them up to date.
 * Default engines get one strip per reel, and independent engines get one strip per cell. Strips
 * are prepared from config through ReelsProbe. Fake icon ids are rolled into cash icons from
 * cumulative probabilities, and cash icon labels are set to a base value times a per-reel
 * multiplier from ScatterBucksReelInfos. SlotState free-spin and respin handlers, subscribed in
 * OnStart and removed in OnStop, swap strips between regular, free-spin and respin config. A saved
 * copy of each engine's strips is reassigned once that engine's last reel stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Controllers.Infra.Events;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.IconHandling;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.ReelsModeSelector;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.IconReplacement;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using SM.TextValueFormatter.Implementation.API;
using SM.TextValueFormatter.Implementation.Container;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FakeReels
{
  /// <summary>
  /// Engine ids are told apart by CashSlotsContext: engines in DefaultReelsModeIds use per-reel
  /// strips and engines in IndependentReelsModeIds use per-cell strips.
  /// </summary>
  public class CashSlotMultiEngineIconEnumeratorComponent : MultiEngineIconEnumeratorComponent
  {
    /// <summary>
    /// Must be assigned before OnInitialize, which dereferences it when no selector has been
    /// supplied.
    /// </summary>
    public CashSlotContext CashSlotsContext;
    
    /// <summary>
    /// Optional; if still null at OnInitialize, a CashReelsModeIdSelector is built from the
    /// context's default and independent mode ids.
    /// </summary>
    public ICashReelsModeIdSelector CashReelsModeIdSelector;
    
    protected readonly BetManager BetManager;
    
    private readonly MultiEngineIconModelComponent _iconModelComponent;
    
    /// <summary>
    /// The constructor casts its render object argument to this type, so passing any other
    /// MultiEngineIconRenderObjectComponent throws InvalidCastException.
    /// </summary>
    private readonly CashSlotMultiEngineIconRenderObjectComponent _iconRenderObjectComponent;

    /// <summary>
    /// Filled from the start game response in OnInitialize and searched linearly by GetMultiplier.
    /// </summary>
    private ScatterBucksReelInfo[] _scatterBucksReelInfos;

    private RangeFormatContainer _rangeFormatContainer;
    
    /// <summary>
    /// The blast stride for reel r is base + r * increment, and it is used as a modulo divisor, so
    /// it must be nonzero.
    /// </summary>
    private int _blastIconIntervalBase;

    private int _blastIconIntervalIncreamentPerReel;

    private int _blastIconId;
    
    private bool _blastIconEnabled;
    
    /// <summary>
    /// Passed to every ReelsProbe strip preparation call in this class.
    /// </summary>
    public bool ApplyReelsShift = true;

    /// <summary>
    /// The range formatter defaults to DefaultRangeFormatContainer until SetRangeFormatContainer
    /// replaces it.
    /// </summary>
    public CashSlotMultiEngineIconEnumeratorComponent(
      Evtero.Game game,
      MultiEngineReelConfigComponent configComponent,
      MultiEngineResponseHolderComponent responseHolder,
      BetManager betManager,
      MultiEngineIconModelComponent iconModelComponent,
      MultiEngineIconRenderObjectComponent iconRenderObjectComponent)
      : base(game, configComponent, responseHolder) =>  
      (BetManager, _iconModelComponent, _iconRenderObjectComponent, _rangeFormatContainer) = (betManager, iconModelComponent, (CashSlotMultiEngineIconRenderObjectComponent) iconRenderObjectComponent, new DefaultRangeFormatContainer());
    /// <summary>
    /// Must run before OnInitialize for the blast icon to be marked as a prohibited top icon;
    /// AddBlastIconToFakeReels reads these fields whenever anticipation starts.
    /// </summary>
    public void EnableBlastIcon(int blastIconId, int blastIconIntervalBase, int blastIconIntervalIncreamentPerReel) => (_blastIconId, _blastIconIntervalBase, _blastIconIntervalIncreamentPerReel, _blastIconEnabled) = (blastIconId, blastIconIntervalBase, blastIconIntervalIncreamentPerReel, true);

    public void SetRangeFormatContainer(RangeFormatContainer rangeFormatContainer) => _rangeFormatContainer = rangeFormatContainer;

    protected override void OnInitialize()
    {
      // GetMultiplier reads this array, so every label update depends on it being set here.
      _scatterBucksReelInfos = StartGameResponse.ScatterBucksReelInfos;
      if (CashReelsModeIdSelector == null)
        CashReelsModeIdSelector = new CashReelsModeIdSelector(CashSlotsContext.DefaultReelsModeIds, CashSlotsContext.IndependentReelsModeIds);
      if (_blastIconEnabled)
      {
        // Distinct stops an engine that appears under several keys from being configured twice;
        // this uses the render component's selector, not the one on this class.
        foreach (int key in _iconRenderObjectComponent.CashReelsModeIdSelector.IndependentReelsModeIds.Values.Distinct())
          _iconRenderObjectComponent.IconRenderObject(key).SetProhibitedTopIcons(new int[1]
          {
            _blastIconId
          });
      }
      base.OnInitialize();
    }

    protected override void OnStart()
    {
      base.OnStart();
      // Writes cash labels for the strips each engine currently holds before any spin happens.
      UpdateActiveReelStripsText();
      // Each subscription here is removed in OnStop, so start and stop calls must stay paired.
      GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartGeneralFreeSpins;
      GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopGeneralFreeSpins;
      GameEnvironment.SlotState.StartGeneralRespin += OnStartGeneralRespin;
      GameEnvironment.SlotState.StopGeneralRespin += OnStopGeneralRespin;
    }

    protected override void OnStop()
    {
      GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartGeneralFreeSpins;
      GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopGeneralFreeSpins;
      GameEnvironment.SlotState.StartGeneralRespin -= OnStartGeneralRespin;
      GameEnvironment.SlotState.StopGeneralRespin -= OnStopGeneralRespin;
      base.OnStop();
    }

    protected override bool HandleEvent(IEvent e)
    {
      // On every reels action start, fake ids are rerolled and strips reassigned for engines whose
      // sub-view is complete.
      if (e is ReelsActionStartEvent)
        UpdateActiveReelStrips();
      else if (e is BlastIconAnticipationStartEvent iconAnticipationStartEvent)
      {
        // Converts the anticipated reel and line into the index of that cell's strip, using the
        // column count of the event's game field.
        int position = LinearMatrixUtils.GetLinearIndex(iconAnticipationStartEvent.ReelId, iconAnticipationStartEvent.LineId, ConfigComponent.SlotsParams[iconAnticipationStartEvent.GameFieldId].SlotColumns);
        AddBlastIconToFakeReels(iconAnticipationStartEvent.GameFieldId, iconAnticipationStartEvent.ReelId, position);
      }
      return base.HandleEvent(e);
    }

    protected override List<List<int>> GetCurrentFakeReelsForReelEngine(int engineIndex)
    {
      int[][] spinedReels = ConfigComponent.GameConfigs[engineIndex].StaticConfig.SpinedReels;
      List<List<int>> fakeReels;
      // Independent engines build per-cell strips straight from static config; default engines
      // defer to the base strips.
      if (CashSlotsContext.IndependentReelsModeIds.ContainsValue(engineIndex))
        fakeReels = ReelsProbe.PrepareReelsIconSpinedReels(ConfigComponent.SlotsParams[engineIndex], ReelsProbe.ToLineReel(ReelsProbe.GetSpinedReels(spinedReels)), Game.Random, ApplyReelsShift);
      else
        fakeReels = base.GetCurrentFakeReelsForReelEngine(engineIndex);
      // The saved copy is taken before fake ids are rolled, so it still holds the fake ids when it
      // is reassigned after the reels stop.
      SavedFakeReels[engineIndex] = CopyReels(fakeReels);
      UpdateFakeIconIdOnReelStrips(engineIndex, fakeReels);
      return fakeReels;
    }

    protected override void ReelEngineOnReelStopped(
      EngineInfo engineInfo,
      int reel)
    {
      // Restores strips only after the engine's last reel stops, and only if a saved copy exists.
      if (reel != ConfigComponent.ReelConfigs[engineInfo.Index].ReelCount - 1 || SavedFakeReels[engineInfo.Index] == null)
        return;
      AssignFakeReels(engineInfo.Index, CopyReels(SavedFakeReels[engineInfo.Index]));
    }

    protected override void InjectWinTapes(
      SpinResponseEx current,
      SpinResponseEx previous)
    {
      // Ignores both responses; it only relabels default engines whose sub-view is present and
      // contains no -1 entry.
      for (int engineIndex = 0; engineIndex < ConfigComponent.EnginesCount; ++engineIndex)
      {
        List<List<int>> subViewReel = ResponseHolder.SubViewReels[engineIndex];
        if (subViewReel != null && !subViewReel.Any(r => r.Contains(-1)) && CashSlotsContext.DefaultReelsModeIds.ContainsValue(engineIndex))
          UpdateFakeIconTextOnReelStrips(engineIndex, CurrentFakeReels[engineIndex]);
      }
    }


    protected override void AssignFakeReels(int index, List<List<int>> newFakeReels)
    {
      CurrentFakeReels[index] = newFakeReels;
      // Default engines hand the lists to their icon enumerator, while independent engines push a
      // jagged-array copy to the render object.
      if (CashSlotsContext.DefaultReelsModeIds.ContainsValue(index))
        IconEnumerators[index].SetSpinedReels(CurrentFakeReels[index]);
      else
        _iconRenderObjectComponent.IconRenderObject(index).UpdateRotatingIcons(ToArray(CurrentFakeReels[index]));
    }

    protected override Func<int, int> GetIconsRandomFunc(int index)
    {
      int[] ids = CashSlotsContext.IconIdsPerEngine[index];
      // The argument is ignored; each call picks uniformly from the engine's configured icon ids.
      return _ => ids[Game.Random.Next(0, ids.Length)];
    }

    protected override int GetReelCount(int engineIndex)
    {
      // Independent engines count one strip per cell, so a 5-reel, 3-line engine gives 15.
      return CashSlotsContext.IndependentReelsModeIds.ContainsValue(engineIndex) 
        ? ConfigComponent.ReelConfigs[engineIndex].ReelCount * ConfigComponent.ReelConfigs[engineIndex].LineCount 
        : ConfigComponent.ReelConfigs[engineIndex].ReelCount;
    }

    protected override List<List<int>> GetPreparedInitialReels(
      List<List<int>> initialReels,
      int reelEngineIndex)
    {
      // Rewrites the initial reels in place, using the respin replacement pair for independent
      // engines and the regular-spin pair otherwise.
      if (CashSlotsContext.IndependentReelsModeIds.ContainsValue(reelEngineIndex))
        new ReplaceIconFromSourceToTargetCommand(initialReels, CashSlotsContext.ReSpinTargetIconReplace, CashSlotsContext.ReSpinSourceIconReplace).Execute();
      else
        new ReplaceIconFromSourceToTargetCommand(initialReels, CashSlotsContext.RegularSpinTargetIconReplace, CashSlotsContext.RegularSpinSourceIconReplace).Execute();
      return initialReels;
    }

    protected virtual double GetIconBaseValue()
    {
      return BetManager.CurrentBet.Value;
    }

    protected virtual bool CheckIconIdToUpdate(int iconId)
    {
      return iconId == CashSlotsContext.FakeIconId;
    }

    /// <summary>
    /// The returned array is indexed by the position FindClosestIconIndexInArray finds, so it needs
    /// at least as many entries as the probability array.
    /// </summary>
    protected virtual int[] GetIconIndexesToReplace(int engineIndex, int iconId)
    {
      return CashSlotsContext.DefaultReelsModeIds.ContainsValue(engineIndex) ? CashSlotsContext.FastCashIconFakeReelsRespinIndexes : CashSlotsContext.FastCashIconRespinIndexes;
    }

    protected virtual double[] GetProbabilities(int iconId)
    {
      // Read as ascending cumulative thresholds on a 0 to 100 scale.
      return CashSlotsContext.FakeIconProbabilities;
    }

    protected void ChangeFakeReelsToFree(SpinResponseEx spinResponse)
    {
      // Builds Saved and Current strips with separate ReelsProbe calls, then rolls fake ids and
      // sets labels on Current, and finally assigns a third freshly prepared strip to the engine.
      int defaultReelsModeId = CashReelsModeIdSelector.GetDefaultReelsModeId(CurrentResponse);

      SavedFakeReels[defaultReelsModeId] = CopyReels(GetFreeSpinsReelStripsFromConfig(spinResponse.FreeSpinModeId));
      CurrentFakeReels[defaultReelsModeId] = CopyReels(GetFreeSpinsReelStripsFromConfig(spinResponse.FreeSpinModeId));
      UpdateFakeIconIdOnReelStrips(defaultReelsModeId, CurrentFakeReels[defaultReelsModeId]);
      UpdateFakeIconTextOnReelStrips(defaultReelsModeId, CurrentFakeReels[defaultReelsModeId]);
      AssignFakeReels(defaultReelsModeId, CopyReels(GetFreeSpinsReelStripsFromConfig(spinResponse.FreeSpinModeId)));
    }

    private void ChangeFakeReelsToRespin(SpinResponseEx spinResponse)
    {
      // Unlike the regular and free-spin switches, this does not call AssignFakeReels; it relabels
      // the fixed fast cash icons instead.
      var independentReelsModeId = CashReelsModeIdSelector.GetIndependentReelsModeId(CurrentResponse);
      
      SavedFakeReels[independentReelsModeId] = CopyReels(GetRespinsReelStripsFromConfig());
      CurrentFakeReels[independentReelsModeId] = CopyReels(GetRespinsReelStripsFromConfig());
      UpdateFakeIconIdOnReelStrips(independentReelsModeId, CurrentFakeReels[independentReelsModeId]);
      UpdateFakeIconTextOnReelStrips(independentReelsModeId, CurrentFakeReels[independentReelsModeId]);
      FixFastCashIconsOnRespin(GetFixedFastCashIconValue(spinResponse));
    }

    /// <summary>
    /// For each cell and each fast cash icon, the label becomes bet times that row's multiplier; a
    /// bet of 2 with a multiplier of 5 writes the formatted value of 10.
    /// </summary>
    protected virtual void FixFastCashIconsOnRespin(double betFromLastSpinResponse)
    {
      int independentReelsModeId = CashReelsModeIdSelector.GetIndependentReelsModeId(CurrentResponse);
      int reelCount = GetReelCount(independentReelsModeId);
      
      for (int reelIndex = 0; reelIndex < reelCount; reelIndex++)
      {
        foreach (int iconId in CashSlotsContext.FastCashIconIndexes)
        {
          // The icon must have at least one child; the text is written to that child's Parent.
          AbstractNode abstractNode = _iconModelComponent.IconModels[independentReelsModeId].Icon(reelIndex, iconId, false).Children[0];
          
          int reelId = GetReelIndex(independentReelsModeId, reelIndex);
          double iconValue = betFromLastSpinResponse * GetMultiplier(reelId, iconId);
          TextHelpers.ChangeText(abstractNode.Parent, _rangeFormatContainer.Format(iconValue));
        }
      }
    }

    protected virtual double GetFixedFastCashIconValue(SpinResponseEx spinResponse)
    {
      // The base class uses the bet carried in the response; subclasses substitute other values.
      return spinResponse.Bet.BetValue;
    }

    protected void ChangeFakeReelsToRegular()
    {
      int defaultReelsModeId = CashReelsModeIdSelector.GetDefaultReelsModeId(CurrentResponse);
      SavedFakeReels[defaultReelsModeId] = CopyReels(GetRegularSpinsReelStripsFromConfig());
      CurrentFakeReels[defaultReelsModeId] = CopyReels(GetRegularSpinsReelStripsFromConfig());
      UpdateFakeIconIdOnReelStrips(defaultReelsModeId, CurrentFakeReels[defaultReelsModeId]);
      UpdateFakeIconTextOnReelStrips(defaultReelsModeId, CurrentFakeReels[defaultReelsModeId]);
      AssignFakeReels(defaultReelsModeId, CopyReels(GetRegularSpinsReelStripsFromConfig()));
    }
    
    protected virtual void OnStopGeneralRespin(SpinResponseEx spinResponse)
    {
      // Both the respin and free-spin stop handlers return the default engine to regular strips.
      ChangeFakeReelsToRegular();
    }

    protected virtual void OnStartGeneralRespin(SpinResponseEx spinResponse)
    {
      ChangeFakeReelsToRespin(spinResponse);
    }
    
    protected virtual void OnStopGeneralFreeSpins(SpinResponseEx spinResponse)
    {
      ChangeFakeReelsToRegular();
    }

    protected virtual void OnStartGeneralFreeSpins(SpinResponseEx spinResponse)
    {
      ChangeFakeReelsToFree(spinResponse);
    }

    private List<List<int>> GetRegularSpinsReelStripsFromConfig()
    {
      int defaultReelsModeId = CashReelsModeIdSelector.GetDefaultReelsModeId(CurrentResponse);
      int[][] spinedReels = ConfigComponent.GameConfigs[defaultReelsModeId].StaticConfig.SpinedReels;
     
      // Uses the static config of whichever default engine the selector picks for the current
      // response.
      return ReelsProbe.PrepareSpinedReels(ConfigComponent.SlotsParams[defaultReelsModeId],
        ReelsProbe.ToLineReel(ReelsProbe.GetSpinedReels(spinedReels)),
        Game.Random, 
        ApplyReelsShift);
    }

    private List<List<int>> GetRespinsReelStripsFromConfig()
    {
      int independentReelsModeId = CashReelsModeIdSelector.GetIndependentReelsModeId(CurrentResponse);
      int[][] spinedReels = ConfigComponent.GameConfigs[independentReelsModeId].StaticConfig.SpinedReels;
      
      return ReelsProbe.PrepareReelsIconSpinedReels(ConfigComponent.SlotsParams[independentReelsModeId],
        ReelsProbe.ToLineReel(ReelsProbe.GetSpinedReels(spinedReels)), 
        Game.Random,
        ApplyReelsShift);
    }

    private List<List<int>> GetFreeSpinsReelStripsFromConfig(int freeSpinModeId)
    {
      int defaultReelsModeId = CashReelsModeIdSelector.GetDefaultReelsModeId(CurrentResponse);
      // A free spin mode id of -1 selects the generic free-spin strips; any other value indexes
      // ReelsByFreeSpinModeId.
      int[][] numArray = freeSpinModeId == -1 ? 
        ConfigComponent.GameConfigs[defaultReelsModeId].FreeSpinConfig.SpinedReels 
        : ConfigComponent.GameConfigs[defaultReelsModeId].FreeSpinConfig.ReelsByFreeSpinModeId[freeSpinModeId];

      return ReelsProbe.PrepareSpinedReels(ConfigComponent.SlotsParams[defaultReelsModeId], 
        ReelsProbe.ToLineReel(ReelsProbe.GetSpinedReels(numArray)),
        Game.Random,
        ApplyReelsShift);
    }

    private void UpdateActiveReelStripsText()
    {
      for (int index = 0; index < ConfigComponent.EnginesCount; ++index)
        UpdateFakeIconTextOnReelStrips(index, CurrentFakeReels[index]);
    }

    private void UpdateActiveReelStrips()
    {
      for (int index = 0; index < ConfigComponent.EnginesCount; ++index)
      {
        List<List<int>> subViewReel = ResponseHolder.SubViewReels[index];
        // Engines whose sub-view is null or contains -1 keep their current strips untouched.
        if (subViewReel != null && !subViewReel.Any(r => r.Contains(-1)))
        {
          UpdateFakeIconIdOnReelStrips(index, CurrentFakeReels[index]);
          // The current list itself is passed here, not a copy, so the rolled ids stay in
          // CurrentFakeReels.
          AssignFakeReels(index, CurrentFakeReels[index]);
        }
      }
    }

    private static int[][] ToArray(List<List<int>> reelLines)
    {
      int[][] reels = new int[reelLines.Count][];
      for (int index = 0; index < reelLines.Count; ++index)
        reels[index] = reelLines[index].ToArray();
      return reels;
    }

    protected void UpdateFakeIconIdOnReelStrips(
      int engineIndex,
      IReadOnlyList<List<int>> reelsToUpdate)
    {
      // Mutates the given strips in place.
      for (int iconIndex = 0; iconIndex < reelsToUpdate.Count; ++iconIndex)
      {
        List<int> reelToUpdate = reelsToUpdate[iconIndex];
        UpdateFakeIconIdOnSingleReelStrip(engineIndex, reelToUpdate);
      }
    }

    private void UpdateFakeIconIdOnSingleReelStrip(int engineIndex, List<int> reelToUpdate)
    {
      for (int index = 0; index < reelToUpdate.Count; ++index)
      {
        int iconId = reelToUpdate[index];
        if (CheckIconIdToUpdate(iconId))
          UpdateFakeIcon(engineIndex, reelToUpdate, index, iconId);
      }
    }

    private void UpdateFakeIcon(
      int engineIndex,
      List<int> reelToUpdate,
      int iconIndex,
      int iconId)
    {
      // Each fake icon position gets its own independent random roll.
      reelToUpdate[iconIndex] = GetIconToReplace(engineIndex, iconId);
    }

    private void UpdateFakeIconTextOnReelStrips(
      int engineIndex,
      IReadOnlyList<List<int>> reelsToUpdate)
    {
      for (int reelIndex = 0; reelIndex < reelsToUpdate.Count; ++reelIndex)
      {
        List<int> reelToUpdate = reelsToUpdate[reelIndex];
        UpdateFakeIconTextOnSingleReelStrip(engineIndex, reelIndex, reelToUpdate);
      }
    }

    private void UpdateFakeIconTextOnSingleReelStrip(
      int engineIndex,
      int reelIndex,
      List<int> reelToUpdate)
    {
      for (int index = 0; index < reelToUpdate.Count; ++index)
      {
        int iconId = reelToUpdate[index];
        // Only icons listed as fast cash icons or as fake-reels change-text icons get a label.
        if (Array.IndexOf(CashSlotsContext.FastCashIconIndexes, iconId) != -1 || Array.IndexOf(CashSlotsContext.FastCashIconFakeReelsChangeTextIndexes, iconId) != -1)
          UpdateFakeIconText(engineIndex, reelIndex, iconId);
      }
    }

    protected virtual void UpdateFakeIconText(int engineIndex, int reelIndex, int iconId)
    {
      if (_iconModelComponent.IconModels == null)
        return;
      var cashSlotsContext = CashSlotsContext;
      int convertIconIndexToRegular = -1;
      // A change-text icon is mapped to the regular icon at the same position in
      // FastCashIconRegularIndexes for the multiplier lookup, but the label is still written to
      // the icon's own id.
      if (Array.IndexOf(cashSlotsContext.FastCashIconIndexes, iconId) > -1)
        convertIconIndexToRegular = iconId;
      else if (Array.IndexOf(cashSlotsContext.FastCashIconFakeReelsChangeTextIndexes, iconId) > -1)
        convertIconIndexToRegular = cashSlotsContext.FastCashIconRegularIndexes[Array.IndexOf(cashSlotsContext.FastCashIconFakeReelsChangeTextIndexes, iconId)];
      double baseValue = GetIconBaseValue() * GetMultiplier(GetReelIndex(engineIndex, reelIndex), convertIconIndexToRegular);
      SetIconText(_iconModelComponent.IconModels[engineIndex], reelIndex, iconId, baseValue);
    }

    protected virtual int GetReelIndex(int engineIndex, int reelIndex)
    {
      // Default engines use the reel index unchanged; independent engines convert the strip index
      // to a row using the slot row count.
      if (CashSlotsContext.DefaultReelsModeIds.ContainsValue(engineIndex))
        return reelIndex;
      int independentReelsModeId = CashReelsModeIdSelector.GetIndependentReelsModeId(CurrentResponse);
      return LinearMatrixUtils.LinearToRowIndex(reelIndex, ConfigComponent.SlotsParams[independentReelsModeId].SlotRows);
    }

    protected virtual int GetIconToReplace(int engineIndex, int iconId)
    {
      double randomValue = Game.Random.NextDouble();
      // NextDouble is below 1, so the roll lands in [0, 100); with thresholds [50, 80, 100] and a
      // roll of 0.63, the value 63 first falls under 80, giving index 1.
      int closestIconIndexInArray = FindClosestIconIndexInArray(randomValue * 100.0, iconId);
      return GetIconIndexesToReplace(engineIndex, iconId)[closestIconIndexInArray];
    }

    protected int FindClosestIconIndexInArray(double value, int iconId)
    {
      double[] probabilities = GetProbabilities(iconId);
      // Returns the first threshold strictly greater than the roll, so the last threshold must be
      // at least 100; IndexOf then returns the first occurrence of a duplicated threshold.
      double closestProbability = probabilities.Where(x => x > value).First();
      return Array.IndexOf(probabilities, closestProbability);
    }

    protected virtual double GetMultiplier(int reelId, int iconId)
    {
      IReadOnlyList<double> multipliers = null;
      for (int index = 0; index < _scatterBucksReelInfos.Length; ++index)
      {
        // The first entry matching both reel and icon wins.
        if (_scatterBucksReelInfos[index].ReelId == reelId && _scatterBucksReelInfos[index].IconId == iconId)
        {
          multipliers = _scatterBucksReelInfos[index].Multipliers;
          break;
        }
      }
      
      // Full offline mode always gives 2000; otherwise a matching entry must exist and only its
      // first multiplier is used.
      return OfflineModeOptions.FullOffline ? 2000d : multipliers.First();
    }

    protected void SetIconText(
      IIconModel iconModel,
      int reel,
      int fastCashIconIndex,
      double value)
    {
      string convertedValue = _rangeFormatContainer.Format(value);
      // The same formatted text goes to both the animated and the static variant of the icon.
      SetIconText(iconModel, reel, fastCashIconIndex, convertedValue, true);
      SetIconText(iconModel, reel, fastCashIconIndex, convertedValue, false);
    }

    private static void SetIconText(
      IIconModel iconModel,
      int reel,
      int iconIndex,
      string value,
      bool isAnim)
    {
      var icon = iconModel.Icon(reel, iconIndex, isAnim);
      // Icons that lack a given variant are skipped.
      if (icon == null)
        return;
      TextHelpers.ChangeText(icon, value);
    }

    private void AddBlastIconToFakeReels(int gameField, int reel, int position)
    {
      // Works on an array copy, so CurrentFakeReels never contains the blast icon; only the render
      // object sees it.
      int[][] reels = ToArray(CurrentFakeReels[gameField]);

      for (int index = 0; index < reels[position].Length; index++)
      {
        // With base 4, increment 1 and reel 2, the stride is 6, so positions 0, 6, 12 and so on
        // become blast icons; position 0 is always replaced.
        if (index % (_blastIconIntervalBase + (reel * _blastIconIntervalIncreamentPerReel)) == 0)
        {
          reels[position][index] = _blastIconId;
        }
      }

      _iconRenderObjectComponent.IconRenderObject(gameField).UpdateRotatingIcons(reels);
    }
  }
}

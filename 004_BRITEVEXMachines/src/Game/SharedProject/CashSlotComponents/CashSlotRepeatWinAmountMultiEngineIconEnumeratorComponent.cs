/*
 * Variant that fills cash icons from the progressive prize pool. Icons outside the regular fast
 * cash set take accumulated pool 0 as their multiplier. Respin labels use either the ways
 * multiplier or the composite total bet. In reels mode 1, while that pool is below 1.0, every fake
 * icon roll is replaced by a fixed sticky icon.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.IconHandling;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FakeReels
{
  internal class CashSlotRepeatWinAmountMultiEngineIconEnumeratorComponent : CashSlotMultiEngineIconEnumeratorComponent
  {
    /// <summary>
    /// Selects the bet manager's current multiplier instead of the composite total bet for fixed
    /// respin labels.
    /// </summary>
    public bool IsWays;

    /// <summary>
    /// Must be assigned before labels are computed, because GetMultiplier calls Contains on it.
    /// </summary>
    public int[] FastCashIconRegularIndexes;

    public int StickyIconId;

    private readonly ICompositeTotalBet _totalBetComponent;

    public CashSlotRepeatWinAmountMultiEngineIconEnumeratorComponent(
      Evtero.Game game,
      MultiEngineReelConfigComponent configComponent,
      MultiEngineResponseHolderComponent responseHolder,
      BetManager betManager,
      MultiEngineIconModelComponent iconModelComponent,
      MultiEngineIconRenderObjectComponent iconRenderObjectComponent,
      ICompositeTotalBet totalBetComponent)
      : base(game, configComponent, responseHolder, betManager, iconModelComponent, iconRenderObjectComponent)
    {
      _totalBetComponent = totalBetComponent;
    }

    protected override double GetFixedFastCashIconValue(SpinResponseEx spinResponse)
    {
      // For example, with IsWays false and a composite total bet of 3, each fixed label is 3 times
      // its multiplier.
      return IsWays ? BetManager.CurrentMultiplier.Value : _totalBetComponent.CurrentTotalBet;
    }

    protected override double GetMultiplier(int reelId, int iconId)
    {
      // For icons outside the regular set, the multiplier is accumulated prize pool 0 of the
      // current response instead of the scatter table value.
      return FastCashIconRegularIndexes.Contains(iconId) == false ? 
        CurrentResponse.Progressive.GetProgressAccumulatedPrizePool(0) :
        base.GetMultiplier(reelId, iconId);
    }

    protected override int GetIconToReplace(int engineIndex, int iconId)
    {
      // With actual reels mode 1 and a pool of 0.5, every fake icon becomes StickyIconId; any
      // other mode, or a pool of 1.0 or more, uses the base probability roll.
      return CashReelsModeIdSelector.GetActualReelsModeId(CurrentResponse) != 1 || !(CurrentResponse.Progressive.GetProgressAccumulatedPrizePool(0) < 1.0) ?
        base.GetIconToReplace(engineIndex, iconId) : StickyIconId;
    }
  }
}

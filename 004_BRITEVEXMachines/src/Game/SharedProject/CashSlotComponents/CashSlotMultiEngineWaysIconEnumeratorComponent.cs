/*
 * Variant for ways games in which cash icon labels, including the fixed respin labels, use the bet
 * manager's current multiplier instead of the bet value.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.IconHandling;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.FakeReels
{
  internal class CashSlotMultiEngineWaysIconEnumeratorComponent : CashSlotMultiEngineIconEnumeratorComponent
  {
    public CashSlotMultiEngineWaysIconEnumeratorComponent(
      Evtero.Game game,
      MultiEngineReelConfigComponent configComponent,
      MultiEngineResponseHolderComponent responseHolder,
      BetManager betManager,
      MultiEngineIconModelComponent iconModelComponent,
      CashSlotMultiEngineIconRenderObjectComponent iconRenderObjectComponent)
      : base(game, configComponent, responseHolder, betManager, iconModelComponent, iconRenderObjectComponent)
    {
    }

    /// <summary>
    /// The respin labels use the same multiplier-based value as the regular labels rather than the
    /// response bet.
    /// </summary>
    protected override double GetFixedFastCashIconValue(SpinResponseEx spinResponse)
    {
      return GetIconBaseValue();
    }

    protected override double GetIconBaseValue()
    {
      return BetManager.CurrentMultiplier.Value;
    }
  }
}

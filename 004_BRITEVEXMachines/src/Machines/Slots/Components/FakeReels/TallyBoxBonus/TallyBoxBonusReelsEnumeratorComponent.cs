/*
 * Keeps "SelectedBetRangeIndex" up to date in every provider's RulesData. The value comes from the
 * event index on the two bet range events and from BetRange.CurrentBetRangeId when each spin
 * begins. The rules configured for this bonus read that key through their parameter builder.
 */
using EventBus;
using Evtero;
using Evtero.Ext;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.TallyBoxBonus
{
  public class TallyBoxBonusReelsEnumeratorComponent : MultiEngineFakeReelsIconEnumeratorComponent
  {
    public TallyBoxBonusReelsEnumeratorComponent(Evtero.Game game, MultiEngineReelConfigComponent configComponent, MultiEngineResponseHolderComponent responseHolder, PromotionsRepositoryComponent promotionEnabledProvider, IBetRange betRange, IEventBusService service) : base(game, configComponent, responseHolder, promotionEnabledProvider, betRange, service)
    {
    }

    /// <summary>
    /// Both events carry the new index as IntEventData; the value is stored before the event goes
    /// on to the base handling.
    /// </summary>
    protected override bool HandleEvent(IEvent e)
    {
      if (e.IsSimpleEvent("BetRangeSelectedIndexChangedEvent") ||
        e.IsSimpleEvent("InitBetRangeSelectedIndexEvent"))
      {
        var selectedIndex = e.GetData<IntEventData>().Value;
        SetSelectedBetRangeId(selectedIndex);
      }

      return base.HandleEvent(e);
    }

    protected override void OnStart()
    {
      base.OnStart();
      // Adds this class's own OnSpin to the same state as the base class's private spin handler;
      // the two are separate methods.
      StateMachine.BeginMakeRequest.ParamedEntering += OnSpin;
    }

    protected override void OnStop()
    {
      StateMachine.BeginMakeRequest.ParamedEntering -= OnSpin;
      // Removes the handler before the base stop, the reverse of the order used in OnStart.
      base.OnStop();
    }

    protected void SetSelectedBetRangeId(int selectedIndex)
    {
      foreach (var fakeReelsProvider in FakeReelsProviders)
      {
        fakeReelsProvider.RulesData.SetDataValue("SelectedBetRangeIndex", selectedIndex);
      }
    }

    /// <summary>
    /// Virtual so subclasses can take the bet range id from a different source.
    /// </summary>
    protected virtual int GetBetRangeCurrentBetRangeId()
    {
      return BetRange.CurrentBetRangeId;
    }

    private void OnSpin(SpinResponseEx current, SpinResponseEx previous)
    {
      SetSelectedBetRangeId(GetBetRangeCurrentBetRangeId());
    }
  }
}

/*
 * Reacts to spin responses by keeping the piggy bank balance in step and by deciding when a full
 * piggy bank should be refreshed or broken automatically. Before each request it announces a
 * coming balance change unless free spins are running or the bank is already full. After a
 * response it updates the balance, counts full-bank reminders in the gamer settings, and either
 * refreshes the bank in the background or, behind an overlay, refreshes it and runs the
 * break-piggy-bank command if it is still full.
 */
using System;
using System.Threading.Tasks;
using DynamicConfig;
using ReelsEngine.BaseGame.StateMachine.States;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.PiggyBank.Service;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Machines.Slots.Components
{
  public class PiggyBankComponent : SlotComponentBase, IEventHandler
  {
    private readonly GameSession _gameSession;
    private readonly IPiggyBankService _piggyBankService;
    private readonly ComponentFactory _componentFactory;
    private readonly CommandFactory _commandFactory;
    private readonly GamerSettings _gamerSettings;
    private readonly IOverlayFactory _overlayFactory;
    private readonly IDynamicConfig _dynamicConfig;
    private FiveInRowPopupComponent _fiveInRowPopupComponent;
    /// <summary>
    /// Both values come from dynamic config at initialization and gate how often a five-in-row
    /// result can trigger an automatic break.
    /// </summary>
    private int _isFullShowStep;
    private int _isFullShowMaxCount;

    public PiggyBankComponent(GameSession gameSession, IPiggyBankService piggyBankService, ComponentFactory componentFactory, CommandFactory commandFactory, GamerSettings gamerSettings, IOverlayFactory overlayFactory, IDynamicConfig dynamicConfig)
    {
      _gameSession = gameSession;
      _piggyBankService = piggyBankService;
      _componentFactory = componentFactory;
      _commandFactory = commandFactory;
      _gamerSettings = gamerSettings;
      _overlayFactory = overlayFactory;
      _dynamicConfig = dynamicConfig;
    }

    protected override void OnInitialize()
    {
      if (_componentFactory.IsRegistered<FiveInRowPopupComponent>())
      {
        _fiveInRowPopupComponent = _componentFactory.Create<FiveInRowPopupComponent>();
      }
      _isFullShowStep = _dynamicConfig.Get<int>("piggy_bank:is_full_show_step");
      _isFullShowMaxCount = _dynamicConfig.Get<int>("piggy_bank:is_full_show_max_count");
    }

    protected override void OnStart()
    {
      StateMachine.MakeRequest.ParamedEntering += NotifyPiggyBankBalanceChanging;
    }

    protected override void OnStop()
    {
      StateMachine.MakeRequest.ParamedEntering -= NotifyPiggyBankBalanceChanging;
    }

    private void NotifyPiggyBankBalanceChanging(SpinResponseEx current, SpinResponseEx previous)
    {
      if (!GameEnvironment.SlotState.IsFreespins && !_piggyBankService.IsPiggyBankFull)
      {
        _gameSession.PiggyBank.NotifyPiggyBankBalanceChanging();
      }
    }

    public async Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
    {
      if (!GameEnvironment.SlotState.IsFreespins)
      {
        // Outside free spins the balance is set to the response value first, so the
        // balance-changing check below can only be true during free spins.
        _gameSession.PiggyBank.Balance = current.UserStatus.PiggyBankBalance;
      }
      var isFiveInRow = IsFiveInRow(current);
      var isLevelUp = _gameSession.IsLevelUp(current);
      var isInternalPiggyBankBalanceChanging = current.UserStatus.PiggyBankBalance - _gameSession.PiggyBank.Balance > 0.00001f; // Because of float and etalon diffs
      // True for a five-in-row spin when the reminder count is above 1, a multiple of the step,
      // and count divided by step is at most the max count; with step 3 and max 2, counts 3 and 6
      // qualify and 9 does not.
      var isBreakBankByVibe = isFiveInRow && ((int)_gamerSettings.PiggyBankIsFullReminder > 1 && (int)_gamerSettings.PiggyBankIsFullReminder % _isFullShowStep == 0) &&
                              !((int)_gamerSettings.PiggyBankIsFullReminder / _isFullShowStep > _isFullShowMaxCount);
      var openPopupFirstTime = (int)_gamerSettings.PiggyBankIsFullReminder == 0;

      // All flags above are read before this increment, so after the first increment
      // openPopupFirstTime turns false for later spins.
      if (_piggyBankService.IsPiggyBankFull && (isFiveInRow || openPopupFirstTime))
      {
        _gamerSettings.PiggyBankIsFullReminder.Value +=1;
      }
      
      if (_piggyBankService.IsPiggyBankFull && (isLevelUp || isInternalPiggyBankBalanceChanging || isBreakBankByVibe || openPopupFirstTime))
      {
        if (isBreakBankByVibe || openPopupFirstTime)
        {
          using (_overlayFactory.Show(ViewContext))
          {
            await _piggyBankService.RefreshPiggyBank();
          }
          // Leaves without breaking the bank when the component was stopped while the refresh was
          // awaited.
          if (StopToken.IsCancellationRequested)
          {
            return;
          }
          // Checked again because the refresh may report that the bank is no longer full.
          if (_piggyBankService.IsPiggyBankFull)
          {
            await _commandFactory.Get<BuyBreakPiggyBankCommand>()
                                 .Execute(this, ApplicationState.Slot, isAutoInvokedBreaking: true);
          }
        }
        else
        {
          // Not awaited, so the handler returns while this refresh is still running.
          RefreshPiggyBank();
        }
      }
    }

    private async void RefreshPiggyBank()
    {
      await _piggyBankService.RefreshPiggyBank();
    }

    private bool IsFiveInRow(SpinResponseEx response)
    {
      // GetIconId returning -1 means the response has no five-in-row; without the popup component
      // this is always false.
      return (_fiveInRowPopupComponent != null) && (_fiveInRowPopupComponent.GetIconId(response) != -1);
    }
  }
}

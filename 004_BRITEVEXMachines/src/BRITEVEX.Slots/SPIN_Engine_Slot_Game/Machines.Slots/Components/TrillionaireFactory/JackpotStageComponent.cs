/*
 * Keeps the Trillionaire jackpot stage state in one JackpotStageDataModel and relays it between
 * the chips service and the event bus. OnStart runs only when the factory component reports
 * CanStartWork. It subscribes to bus topics and chips push updates, fetches level, progress and
 * next reward (retrying while the data is missing), and publishes the first snapshot. Pushed stage
 * and win messages then update the model. A bus request for an update holds the slot's wait action
 * until the view reports that it has shown the new progress. OnStop disposes the subscriptions
 * gathered in the list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Utils;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using ReelsEngine.BaseGame;
using BRITEVEX.Chips.Api.Model;
using BRITEVEX.Chips.Api.Service;
using BRITEVEX.Contracts.Balance;
using SM.ContributiveBonus.Api;
using BRITEVEX.Machines.Slots.Components.TrillionaireFactory.JackpotStageDto;
using BRITEVEX.SlotEventDispatcher.EventData;
using XLog;

namespace BRITEVEX.Machines.Slots.Components.TrillionaireFactory
{
  public class JackpotStageComponent : SlotComponentBase
  {
    /// <summary>
    /// Extra fetches made after the first one when the chips response has no data. With a 10000 ms
    /// pause before each, a start can wait about 30 seconds before giving up.
    /// </summary>
    private const int ConnectionRetryNumber = 3;
    private const int DelayBeforeReconnect = 10000;
    /// <summary>
    /// The response is read with these keys, not with the request names in ChipsServiceRequestKeys.
    /// ChipsResponseIsValid checks all three before ConvertChipsResponse indexes them.
    /// </summary>
    private const string TrillionierLevelKey = "level";
    private const string TrillionierProgressKey = "progress";
    private const string TrillionierNextStageRewardKey = "nextStageReward";
    private readonly JackpotStageDataModel _jackpotStageData;
    private readonly IChipsService _chipsService;
    private readonly IEventBusService _eventBusService;
    private readonly IBalanceProvider _balanceProvider;
    private readonly TrillionaireFactoryComponent _trillionaireFactoryComponent;
    /// <summary>
    /// Holds the bus and chips subscriptions made in OnStart so that OnStop can dispose them
    /// together.
    /// </summary>
    private List<IDisposable> _subscriptions;
    /// <summary>
    /// Wait action held between TryShowStageProgress and OnStageProgressViewUpdated; null when
    /// nothing is waiting.
    /// </summary>
    private WaitAction _waitAction;
    private static readonly Logger Log = LogManager.Default.GetLogger(nameof(JackpotStageComponent));
    private static readonly string[] ChipsServiceRequestKeys = new string[3]
    {
      "trillionierLevel",
      "trillionierProgress",
      "trillionierNextStageReward"
    };
    private static readonly string[] ChipsServiceResponseKeys = new string[3]
    {
      TrillionierLevelKey,
      TrillionierProgressKey,
      TrillionierNextStageRewardKey
    };

    public JackpotStageComponent(
      IChipsService chipsService,
      IEventBusService eventBusService,
      TrillionaireFactoryComponent trillionaireFactoryComponent,
      IBalanceProvider balanceProvider)
    {
      this._chipsService = chipsService;
      this._eventBusService = eventBusService;
      this._trillionaireFactoryComponent = trillionaireFactoryComponent;
      this._balanceProvider = balanceProvider;
      this._subscriptions = new List<IDisposable>();
      this._jackpotStageData = new JackpotStageDataModel();
    }

    /// <summary>
    /// Being async void, the later subscriptions and the initial fetch finish after OnStart
    /// returns. If the factory feature is not ready, nothing is subscribed and the model stays
    /// empty.
    /// </summary>
    protected override async void OnStart()
    {
      if (_trillionaireFactoryComponent.ModuleInitializationStatus != InitializeType.CanStartWork)
        return;
      Log.Info("JackpotStageComponent is starting...");
      _subscriptions.Add(_eventBusService.SubscribeSimple("SM.ContributiveBonus", "RequestJackpotStages", OnJackpotStagesRequested));
      _subscriptions.Add(_eventBusService.Subscribe<WaitActionAndData>("SM.ContributiveBonus", "TryUpdateJackpotStagesProgress", TryShowStageProgress));
      _subscriptions.Add(this._eventBusService.Subscribe<double>("SM.ContributiveBonus", "JackpotStagesRewarded", OnStageReward));
      // The chips subscriptions are awaited in turn, so the win topic is subscribed only after the
      // stage data topic.
      IDisposable stageDataSubscription = await _chipsService.SubscribeForRawData("chips.collecting.update.trillionierStageData", OnJackpotStageDataReceived);
      _subscriptions.Add(stageDataSubscription);
      IDisposable stageWinSubscription = await _chipsService.SubscribeForRawData("chips.collecting.update.trillionierStageWin", OnJackpotStageRewardDataReceived);
      _subscriptions.Add(stageWinSubscription);
      _subscriptions.Add(this._eventBusService.SubscribeSimple("SM.ContributiveBonus", "ShowingJackpotStagesUpdated", OnStageProgressViewUpdated));
      ChipsRawDataDto rawData = await this._chipsService.GetRawData(ChipsServiceRequestKeys);
      // Retries only while Data is null. For example, if the third call returns data, two
      // 10-second delays pass before it.
      for (int i = 0; rawData.Data == null && i < ConnectionRetryNumber; ++i)
      {
        await Task.Delay(DelayBeforeReconnect);
        rawData = await this._chipsService.GetRawData(ChipsServiceRequestKeys);
      }
      // On an invalid response nothing is stored or published, but the subscriptions made above
      // stay active.
      if (!ChipsResponseIsValid(rawData))
        return;
      JackpotStageData data = ConvertChipsResponse(rawData);
      this._jackpotStageData.SetJackpotStageData(data);
      PublishJackpotStage(this._jackpotStageData);
    }

    protected override void OnStop()
    {
      TypeExtensions.DisposeAll(_subscriptions);
    }

    private void PublishJackpotStage(JackpotStageDataModel data)
    {
      _eventBusService.Publish("SM.ContributiveBonus", "UpdateJackpotStagesUI", data);
    }

    private JackpotStageData ConvertChipsResponse(ChipsRawDataDto dto)
    {
      // Convert accepts whatever boxed numeric type the service sent. Indexing a missing key
      // throws, which is why validation runs first.
      int level = Convert.ToInt32(dto.Data[TrillionierLevelKey]);
      double progress = Convert.ToDouble(dto.Data[TrillionierProgressKey]);
      double nextStageReward = Convert.ToDouble(dto.Data[TrillionierNextStageRewardKey]);
      return new JackpotStageData(level, progress, nextStageReward);
    }

    private bool ChipsResponseIsValid(ChipsRawDataDto dto)
    {
      if (dto == null || dto.Data == null)
      {
        Log.Error("Chips response is null");
        return false;
      }
      foreach (string responseKey in ChipsServiceResponseKeys)
      {
        if (!dto.Data.ContainsKey(responseKey))
        {
          Log.Error("Chips response does not contain key " + responseKey);
          return false;
        }
      }
      return true;
    }

    private void OnJackpotStagesRequested()
    {
      PublishJackpotStage(_jackpotStageData);
    }

    private void TryShowStageProgress(WaitActionAndData data)
    {
      // Does nothing unless the model has data and reports a change, so unchanged progress leaves
      // the wait action as it came.
      if (_jackpotStageData.CurrentData == null || !_jackpotStageData.IsStageModelChanged)
        return;
      // Clearing Skip makes the slot's wait action hold. OnStageProgressViewUpdated sets it back
      // once the view has updated.
      data.WaitAction.Skip = false;
      _waitAction = data.WaitAction;
      this._eventBusService.PublishSimple("SM.ContributiveBonus", "UpdateStagePointsFromSlot");
    }

    private void OnStageProgressViewUpdated()
    {
      // Ignores a view update that arrives without a pending request.
      if (_waitAction == null)
        return;
      _waitAction.Skip = true;
      _waitAction = null;
    }

    private Task OnJackpotStageDataReceived(ChipsRawDataDto dto)
    {
      StageDataMessageDto stageDataMessageDto = new StageDataMessageDto(dto.Data);
      // A zero means the key was absent, since the DTO keeps its defaults. The values are still
      // applied.
      if (stageDataMessageDto.Level == 0)
        Log.Error("Chips message does not contain stage level, recived stage level = 0");
      if (stageDataMessageDto.Progress == 0.0)
        Log.Warn("Chips message does not contain stage progress, recived stage level = 0.0");
      // Keeps the current next-stage reward, because the stage data message carries only level and
      // progress.
      JackpotStageData jackpotStageData = new JackpotStageData(stageDataMessageDto.Level, stageDataMessageDto.Progress, _jackpotStageData.UpdatedData.NextStageReward);
      _jackpotStageData.UpdateJackpotStageData(jackpotStageData);
      return TaskUtils.CompletedTask;
    }

    private Task OnJackpotStageRewardDataReceived(ChipsRawDataDto dto)
    {
      StageDataRewardMassageDto rewardMassageDto = new StageDataRewardMassageDto(dto.Data);
      if (rewardMassageDto.Reward == 0.0)
        Log.Error("Chips message does not contain stage reward, recived stage reward = 0.0");
      if (rewardMassageDto.NextReward == 0.0)
        Log.Error("Chips message does not contain next stage reward,  recived next stage reward = 0.0");
      // Stores the won reward, then rebuilds the updated data keeping level and progress and
      // replacing only the next-stage reward.
      _jackpotStageData.SetJackpotStageReward(rewardMassageDto.Reward);
      JackpotStageData jackpotStageData = new JackpotStageData(_jackpotStageData.UpdatedData.Level, _jackpotStageData.UpdatedData.Progress, rewardMassageDto.NextReward);
      _jackpotStageData.UpdateJackpotStageData(jackpotStageData);
      return TaskUtils.CompletedTask;
    }

    private void OnStageReward(double reward)
    {
      // Zero or negative rewards are ignored.
      if (reward <= 0.0)
        return;
      IBalance balance = _balanceProvider.Balance;
      // Sets the real balance to the old value plus the reward, passing the reward as the second
      // argument, then decreases the delta by the same amount. For example, a balance of 1000 and
      // a reward of 50 set 1050.
      balance.SetRealBalanceSilent(balance.RealBalance + reward, reward);
      balance.DecreaseDelta(reward);
    }
  }
}

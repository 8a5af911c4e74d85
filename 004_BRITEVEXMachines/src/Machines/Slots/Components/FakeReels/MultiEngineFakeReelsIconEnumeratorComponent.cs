/*
 * Creates one icon enumerator and one fake reels provider per engine, then fans every state
 * machine event out to all providers in a fixed order. A spin first restores the reels. It then
 * switches them to actual ones, runs the before-hooks, fills extra rule data, corrects the reels
 * and runs the after-hooks. A response runs the same steps without the restore, and entering Stop
 * only restores. Configs must be set before OnInitialize, and bonus game info from the event bus
 * is copied into each provider's RulesData.
 */
using System.Collections.Generic;
using EventBus;
using Evtero;
using Evtero.Ext;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.Slots.Components.Contracts;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.RulesConfig;
using BRITEVEX.Machines.Slots.Components.FakeReels.Provider;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using System;

namespace BRITEVEX.Machines.Slots.Components.FakeReels
{
  public class MultiEngineFakeReelsIconEnumeratorComponent : IconEnumeratorComponent, IMultiEngineIconEnumerator, IFeatureCore
  {
    protected readonly IBetRange BetRange;
    protected readonly Evtero.Game Game;
    protected readonly MultiEngineReelConfigComponent ConfigComponent;
    protected readonly MultiEngineResponseHolderComponent ResponseHolder;
    protected readonly Random Random;
    protected readonly IPromotionEnabledProvider PromotionEnabledProvider;
    protected MultiEngineReelEngineComponent ReelEngineComponent;
    protected IFakeReelsProvider[] FakeReelsProviders;
    public IReadOnlyList<ReelsEngine.IIconEnumerator> IconEnumerators { get; private set; }

    /// <summary>
    /// Indexed per engine, in step with GameEnvironment.GameConfigs and
    /// ConfigComponent.SlotsParams; it must be assigned before OnInitialize runs.
    /// </summary>
    public IFakeReelsConfig[] Configs { get; set; }

    private readonly List<IDisposable> _subscriptions;
    private readonly IEventBusService _service;

    public MultiEngineFakeReelsIconEnumeratorComponent(Evtero.Game game, MultiEngineReelConfigComponent configComponent,
      MultiEngineResponseHolderComponent responseHolder, PromotionsRepositoryComponent promotionEnabledProvider, IBetRange betRange, IEventBusService service)
    {
      Game = game;
      ConfigComponent = configComponent;
      ResponseHolder = responseHolder;
      PromotionEnabledProvider = promotionEnabledProvider;
      BetRange = betRange;
      Random = game.Random;
      _service = service;
      _subscriptions = new List<IDisposable>();
    }

    public void WithReelEngineComponent(MultiEngineReelEngineComponent reelEngineComponent)
    {
      ReelEngineComponent = reelEngineComponent;
    }

    /// <summary>
    /// Configs are initialized first because CreateIconEnumerator and the provider constructor both
    /// read the initialized config for their engine.
    /// </summary>
    protected override void OnInitialize()
    {
      InitConfigs();

      // EnginesCount sizes both arrays, so Configs needs at least that many entries or Configs[i]
      // throws.
      FakeReelsProviders = new IFakeReelsProvider[ConfigComponent.EnginesCount];

      var enumerators = new List<ReelsEngine.IIconEnumerator>(ConfigComponent.EnginesCount);

      for (var i = 0; i < ConfigComponent.EnginesCount; i++)
      {
        var iconEnumerator = Configs[i].IconEnumeratorProvider.CreateIconEnumerator();
        enumerators.Add(iconEnumerator);

        FakeReelsProviders[i] = CreateFakeReelsProvider(i, iconEnumerator);
        // The provider takes the start game response first, then applies its init rules and only
        // then writes the initial reels to the enumerator, so the first reels shown already carry
        // the init rules.
        FakeReelsProviders[i].ApplyStartGameResponse();
        FakeReelsProviders[i].ApplyInitRules();
        FakeReelsProviders[i].SetEnumeratorInitialReels();
      }

      IconEnumerators = enumerators;

      // This event bus subscription is kept in _subscriptions and lives until OnDispose, unlike
      // the state machine handlers, which are removed on OnStop.
      _subscriptions.Add(_service.Subscribe<object>(
        "BRITEVEX.BonusGame",
        "BonusGameInfo",
        ReceiveBonusGameInfo));
    }

    protected override void OnStart()
    {
      Subscribe();
    }

    protected override void OnStop()
    {
      Unsubscribe();
    }

    private void InitConfigs()
    {
      // Loops over Configs.Length, so the GameConfigs and SlotsParams lists must have at least as
      // many entries as Configs.
      for (var i = 0; i < Configs.Length; i++)
      {
        Configs[i].Initialize(
          GameEnvironment.GameConfigs[i],
          ConfigComponent.SlotsParams[i], StartGameResponse, Random, PromotionEnabledProvider, BetRange);
      }
    }

    private void Subscribe()
    {
      // BeginMakeRequest entering triggers the spin pass, MakeRequest entered the response pass,
      // and Stop entered the restore.
      StateMachine.BeginMakeRequest.ParamedEntering += OnSpin;
      StateMachine.MakeRequest.ParamedEntered += OnResponse;
      StateMachine.Stop.Entered += RestoreFakeReels;
    }

    private void Unsubscribe()
    {
      StateMachine.BeginMakeRequest.ParamedEntering -= OnSpin;
      StateMachine.MakeRequest.ParamedEntered -= OnResponse;
      StateMachine.Stop.Entered -= RestoreFakeReels;
    }

    /// <summary>
    /// Unlike OnSpin there is no restore here, so the response corrections apply on top of whatever
    /// the spin pass left.
    /// </summary>
    private void OnResponse(SpinResponseEx current, SpinResponseEx previous)
    {
      CheckStateChange(current, previous, RulesModeType.Response);
      BeforeCorrectReelOnResponse(current, previous);
      FillAdditionalData();
      CorrectFakeReels(RulesModeType.Response);
      AfterCorrectReelOnResponse(current, previous);
    }

    /// <summary>
    /// Hook for subclasses to put extra keys into the providers' RulesData; both passes call it
    /// just before CorrectFakeReels, so the rules see fresh values.
    /// </summary>
    protected virtual void FillAdditionalData()
    {
    }

    private void OnSpin(SpinResponseEx current, SpinResponseEx previous)
    {
      // Restoring first means the spin pass starts from restored reels rather than from the
      // previous corrections.
      RestoreFakeReels();
      CheckStateChange(current, previous, RulesModeType.Spin);
      BeforeCorrectReelOnSpin(current, previous);
      FillAdditionalData();
      CorrectFakeReels(RulesModeType.Spin);
      AfterCorrectReelOnSpin(current, previous);
    }

    private void CheckStateChange(SpinResponseEx current, SpinResponseEx previous, RulesModeType modeType)
    {
      foreach (var fakeReelsProvider in FakeReelsProviders)
      {
        fakeReelsProvider.ChangeFakeReelsToActual(current, previous, modeType);
      }
    }

    private void RestoreFakeReels()
    {
      foreach (var fakeReelsProvider in FakeReelsProviders)
      {
        fakeReelsProvider.RestoreFakeReelsAction();
      }
    }

    protected void BeforeCorrectReelOnResponse(SpinResponseEx current, SpinResponseEx previous)
    {
      foreach (var fakeReelsProvider in FakeReelsProviders)
      {
        fakeReelsProvider.BeforeCorrectReelOnResponse(current, previous);
      }
    }

    private void AfterCorrectReelOnResponse(SpinResponseEx current, SpinResponseEx previous)
    {
      foreach (var fakeReelsProvider in FakeReelsProviders)
      {
        fakeReelsProvider.AfterCorrectReelOnResponse(current, previous);
      }
    }

    protected void BeforeCorrectReelOnSpin(SpinResponseEx current, SpinResponseEx previous)
    {
      foreach (var fakeReelsProvider in FakeReelsProviders)
      {
        fakeReelsProvider.BeforeCorrectReelOnSpin(current, previous);
      }
    }

    private void AfterCorrectReelOnSpin(SpinResponseEx current, SpinResponseEx previous)
    {
      foreach (var fakeReelsProvider in FakeReelsProviders)
      {
        fakeReelsProvider.AfterCorrectReelOnSpin(current, previous);
      }
    }

    private void CorrectFakeReels(RulesModeType rulesMode)
    {
      foreach (var fakeReelsProvider in FakeReelsProviders)
      {
        fakeReelsProvider.CorrectFakeReels(rulesMode);
      }
    }

    /// <summary>
    /// Stores the event payload as-is under "BonusGameInfo" in every provider's RulesData,
    /// replacing any earlier value; rules read it on the next correction.
    /// </summary>
    private void ReceiveBonusGameInfo(object obj)
    {
      foreach (var fakeReelsProvider in FakeReelsProviders)
      {
        fakeReelsProvider.RulesData.SetDataValue("BonusGameInfo", obj);
      }
    }

    /// <summary>
    /// Disposes the event bus subscriptions before the base dispose.
    /// </summary>
    protected override void OnDispose()
    {
      _subscriptions.DisposeAll();
      _subscriptions.Clear();

      base.OnDispose();
    }

    private IFakeReelsProvider CreateFakeReelsProvider(int engineIndex, ReelsEngine.IIconEnumerator enumerator)
    {
      return new FakeReelsProvider(enumerator, Configs[engineIndex], StartGameResponse);
    }

    /// <summary>
    /// Passes the raw data and this component to a FakeReelsIconConfigBuilder seeded with the
    /// game's Random.
    /// </summary>
    public void InitData(Dictionary<string, object> data)
    {
      var configBuilder = new FakeReelsIconConfigBuilder(Game.Random);
      configBuilder.ApplyConfig(data, this);
    }
  }
}

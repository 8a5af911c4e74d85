/*
 * Supplies the free-spin and gift-spin animations of a multi-engine slot, building every action
 * once per reel engine through MultiEngineUtils.CreateAllEnginesParallelAction. The engine index i
 * selects that engine's reels, view reels, win lines, line model, renderer, anticipator and game
 * config. OnInitialize first lets the base class wire its transitions. It then registers factory
 * lambdas on several state-machine transitions with SetLazyAnimation, instead of ready-built
 * actions. Two virtual helpers, CreateStartSpinAnimation and CreateSlotStopAnimation, take a sound
 * model and a function from engine index to spin config. Most overrides differ only in the config
 * and sound they hand to these helpers.
 */
using ReelsEngine;
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine.BaseGame;
using Evtero.Fsm;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Animations
{
    internal class MultiEngineFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        protected readonly MultiEngineReelConfigComponent ConfigComponent;
        protected readonly MultiEngineReelEngineComponent ReelEngineComponent;
        protected readonly MultiEngineAnticipatorActivatorComponentBase AnticipatorActivatorComponent;
        protected readonly MultiEngineLineModelComponent LineModelComponent;
        protected readonly MultiEngineLineRendererComponent LineRendererComponent;
        protected readonly MultiEngineResponseHolderComponent ResponseHolder;

        public MultiEngineFreeSpinAnimationComponent(
            MultiEngineReelConfigComponent configComponent,
            MultiEngineReelEngineComponent reelEngineComponent,
            MultiEngineAnticipatorActivatorComponentBase anticipatorActivatorComponent,
            MultiEngineLineModelComponent lineModelComponent,
            MultiEngineLineRendererComponent lineRendererComponent,
            MultiEngineResponseHolderComponent responseHolder)
        {
            ConfigComponent = configComponent;
            this.ReelEngineComponent = reelEngineComponent;
            this.AnticipatorActivatorComponent = anticipatorActivatorComponent;
            this.LineModelComponent = lineModelComponent;
            this.LineRendererComponent = lineRendererComponent;
            ResponseHolder = responseHolder;
        }
        
        protected override void OnInitialize()
        {
            // The base setup runs first, so the assignments below take effect over whatever it set
            // on these transitions.
            base.OnInitialize();

            // Stopping into gift spins uses the regular sound model and, per engine, the
            // regular-or-autospin config that MultiEngineUtils picks from the slot state.
            StateMachine.MakeRequestToStopBeginGift.SetLazyAnimation<MakeRequestToStopBeginGift<SpinResponseEx>>(r => CreateSlotStopAnimation(r, GetRegularSoundModel(), i => MultiEngineUtils.GetRegularOrAutospinSpinConfig(GameEnvironment.SlotState, ConfigComponent.GameConfigs[i])));
            // Passes null for the plan builder, which CreateScatterAnimation in this class does
            // not read.
            StateMachine.BonusToBeginFreeSpin.SetLazyAnimation<BonusToBeginFreeSpin<SpinResponseEx>>(r => CreateScatterAnimation(null, r));

            // When free spins end, each engine's render object has its DrawableLines cleared. The
            // method group binds to the list instance that is current when the lambda runs.
            StateMachine.EndOfFreeSpins.EnterAction = new GCFriendlyLazyAction(() => MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i => new FuncIntervalAction(LineRendererComponent.LineRenderObjects[i].DrawableLines.Clear)));

            // Free-spin and gift-spin restarts share the free-spin sound model; only the config
            // differs, FreeSpinConfig here and GiftSpinConfig below.
            StateMachine.FreeSpinToMakeRequest.SetLazyAnimation<FreeSpinToMakeRequest>(() => CreateStartSpinAnimation(GameEnvironment.FreeSpinSoundModel, i => ConfigComponent.GameConfigs[i].FreeSpinConfig));            
            StateMachine.GiftSpinToMakeRequest.SetLazyAnimation<GiftSpinToMakeRequest>(() => CreateStartSpinAnimation(GameEnvironment.FreeSpinSoundModel, i => ConfigComponent.GameConfigs[i].GiftSpinConfig));
            // Gift-spin stops pair each engine's GiftSpinConfig with the free-spin sound model.
            StateMachine.MakeRequestToStopGift.SetLazyAnimation<MakeRequestToStopGift<SpinResponseEx>>(r => CreateSlotStopAnimation(r, GameEnvironment.FreeSpinSoundModel, i => ConfigComponent.GameConfigs[i].GiftSpinConfig));
        }

        /// <summary>
        /// Regular and gift free-spin wins both use BuildFreeSpinLineAction. The null config is
        /// harmless because that method takes FreeSpinConfig from each engine's game config.
        /// </summary>
        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return BuildFreeSpinLineAction(response, null);
        }

        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            return BuildFreeSpinLineAction(response, null);
        }

        /// <summary>
        /// The stop on the request that begins free spins still uses each engine's
        /// RegularSpinConfig directly, not the slot-state choice, and the regular sound model.
        /// </summary>
        protected override AbstractIntervalAction CreateMakeRequestToStopBeginFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx current, SpinResponseEx previous)
        {
            return CreateSlotStopAnimation(current, GetRegularSoundModel(), i => ConfigComponent.GameConfigs[i].RegularSpinConfig);
        }

        /// <summary>
        /// Whatever spinConfig is passed, each engine gets its own FreeSpinConfig, its sub win
        /// lines and the free-spin sound model's win sound.
        /// </summary>
        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponseEx r, ISpinConfig spinConfig)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i => new FreeSpinLineAction(ReelEngineComponent.ReelEngines[i],
                ResponseHolder.SubWinLines[i], 
                LineModelComponent.LineModels[i],
                LineRendererComponent.LineRenderObjects[i],
                ConfigComponent.GameConfigs[i].FreeSpinConfig,
                GameEnvironment.FreeSpinSoundModel.GetWinSound()));
        }

        protected override AbstractIntervalAction MakeRequestToStopFreeSpinsAnimation(BaseActionPlanBuilder apb, SpinResponseEx current, SpinResponseEx previous)
        {
            // Computed once and captured by the selector lambda, so every engine uses the same
            // mode.
            var useFreeSpinModel = FreeSpinWasNotInterrupted(current, previous);
            // When the flag is true, the free-spin sound and each engine's FreeSpinConfig are
            // used. When it is false, the regular sound model and the slot-state-dependent regular
            // or autospin config are used.
            var soundModel = useFreeSpinModel ? GameEnvironment.FreeSpinSoundModel : GetRegularSoundModel();

            return CreateSlotStopAnimation(current, soundModel, i => useFreeSpinModel ? ConfigComponent.GameConfigs[i].FreeSpinConfig : MultiEngineUtils.GetRegularOrAutospinSpinConfig(GameEnvironment.SlotState, ConfigComponent.GameConfigs[i]));
        }

        /// <summary>
        /// Scatter lines per engine use FreeSpinConfig and the scatter icons in SlotsParams[i], but
        /// take both the win and start-spin sounds from the regular sound model.
        /// </summary>
        protected override AbstractIntervalAction CreateScatterAnimation(BaseActionPlanBuilder apb, SpinResponseEx r)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i => new ScatterLineAction(ReelEngineComponent.ReelEngines[i],
                ResponseHolder.SubViewReels[i],
                ResponseHolder.SubWinLines[i],
                LineModelComponent.LineModels[i],
                LineRendererComponent.LineRenderObjects[i],
                ConfigComponent.GameConfigs[i].FreeSpinConfig,
                "repeated",
                GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(),
                ConfigComponent.SlotsParams[i].ScatterIcons));
        }

        /// <summary>
        /// The given spinConfig is replaced by each engine's FreeSpinConfig; only the sound model
        /// argument is passed through.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponseEx r, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            return CreateSlotStopAnimation(r, soundModel, i => ConfigComponent.GameConfigs[i].FreeSpinConfig);
        }

        /// <summary>
        /// The base-class hook maps to the free-spin sound model and per-engine FreeSpinConfig,
        /// ignoring the config argument.
        /// </summary>
        protected override AbstractIntervalAction CreateStartSpinAnimation(BaseActionPlanBuilder apb, ISpinConfig spinConfig)
        {
            return CreateStartSpinAnimation(GameEnvironment.FreeSpinSoundModel, i => ConfigComponent.GameConfigs[i].FreeSpinConfig);
        }

        /// <summary>
        /// spinCfgSelector is called with each engine index. For example, with two engines
        /// selector(0) and selector(1) each give their StartSpinAction that engine's own config,
        /// alongside its anticipator, anticipation config and render object.
        /// </summary>
        protected virtual AbstractIntervalAction CreateStartSpinAnimation(IReelSoundModel soundModel, Func<int, ISpinConfig> spinCfgSelector)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i => new StartSpinAction(ReelEngineComponent.ReelEngines[i],
                AnticipatorActivatorComponent.AnticipatorActivators[i],
                ConfigComponent.GameConfigs[i].AnticipationConfig,
                LineRendererComponent.LineRenderObjects[i],
                soundModel.GetStartSpinSound(),
                spinCfgSelector(i)));
        }

        /// <summary>
        /// Shared stop builder for every stop override above. View reels come from
        /// ResponseHolder.SubViewReels[i], and the selector chooses the config per engine.
        /// </summary>
        protected virtual AbstractIntervalAction CreateSlotStopAnimation(SpinResponseEx r, IReelSoundModel soundModel, Func<int, ISpinConfig> spinCfgSelector)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(ReelEngineComponent.ReelEngines, i => new SlotStopAction(ReelEngineComponent.ReelEngines[i],
                ResponseHolder.SubViewReels[i],
                spinCfgSelector(i),
                ConfigComponent.GameConfigs[i].AnticipationConfig,
                soundModel,
                AnticipatorActivatorComponent.AnticipatorActivators[i]));
        }
    }
}

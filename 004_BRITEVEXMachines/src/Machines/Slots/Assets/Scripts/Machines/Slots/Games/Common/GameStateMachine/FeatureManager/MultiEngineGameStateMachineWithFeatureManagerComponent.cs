/*
 * Multi-engine game state machine component that keeps feature managers in step with spin
 * responses and builds one of several GameStateMachine variants. Feature managers are updated from
 * the initial response on SlotStateInitEvent and from each response before the base analysis runs.
 * The variant comes from the CreateStateMachine delegate. Config, SetStateMachineFunc or a lazy
 * fallback to the extended machine can set it. The config builder applies JSON-style data: it
 * picks the state machine factory, sets the lock-control flag, copies fields, and installs icon
 * replacers either from changeIcons or from the replaceViewReels list.
 */
using System;
using System.Threading.Tasks;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics.MultiSession;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.IdleToBeginFreeSpins;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;
using BRITEVEX.Machines.Slots.Games.Common.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.SlotEngine.Builders;
using BRITEVEX.Machines.SlotEngine;
using ReelsEngine.BaseGame.StateMachine;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.FeatureManager
{
    public class MultiEngineGameStateMachineWithFeatureManagerComponent : MultiEngineDataDrivenGameStateMachineWithValidatorComponent
    {
        public readonly IFeatureAvailabilityByIdProvider FeatureAvailabilityByIdProvider;
        protected readonly IFeatureManagersUpdater FeatureManagersUpdater;

        /// <summary>
        /// Null until config or SetStateMachineFunc sets it; CreateGameStateMachine then falls back
        /// to CreateExtendedGameStateMachine.
        /// </summary>
        public Func<GameStateMachine<SpinResponseEx>> CreateStateMachine;

        public MultiEngineGameStateMachineWithFeatureManagerComponent(
            ServiceComponentsHolder serviceComponentsHolder,
            MultiEngineServiceComponentsHolder multiEngineServiceComponentsHolder,
            IAnalyzeResponse featureBuilderComponent,
            ICompositeTotalBetValidator compositeTotalBetValidator,
            ICompositeTotalBetShowLowBalancePopup compositeTotalBetShowLowBalancePopup,
            IManageableFeatureProvider manageableFeatureProvider,
            ICommandFactory commandFactory,
            FeatureManagerComponent featureManagerComponent)
            : base(
                serviceComponentsHolder,
                multiEngineServiceComponentsHolder,
                featureBuilderComponent,
                compositeTotalBetValidator,
                compositeTotalBetShowLowBalancePopup,
                commandFactory,
                featureManagerComponent)
        {
            FeatureAvailabilityByIdProvider = multiEngineServiceComponentsHolder.FeatureAvailabilityByIdProvider;
            FeatureManagersUpdater = multiEngineServiceComponentsHolder.FeatureManagersUpdater;
            // The feature is activated once for each component instance, during construction.
            manageableFeatureProvider.ActivateFeature();
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is SlotStateInitEvent slotStateInitEvent)
            {
                // Runs before base handling, so the base sees feature managers already updated
                // from the initial response.
                FeatureManagersUpdater.Update(slotStateInitEvent.CurrentResponse);
            }

            return base.HandleEvent(e);
        }

        protected override async Task AnalyzeResponseTrackMultisession(SpinResponseEx currentResponse)
        {
            // The managers are updated before the base analysis and tracking run on the same
            // response.
            FeatureManagersUpdater.Update(currentResponse);

            await base.AnalyzeResponseTrackMultisession(currentResponse);
        }

        public override void InitData(System.Collections.Generic.Dictionary<string, object> data)
        {
            // A new builder is created on each call, and it writes straight into this component.
            var configBuilder = new MultiEngineGameStateMachineWithFeatureManagerConfigBuilder();
            configBuilder.ApplyConfig(data, this);
        }

        public void SetStateMachineFunc(Func<Game, IFramePulse, ISpinRequestor<SpinResponseEx>, IFeatureAvailabilityByIdProvider, GameStateMachine<SpinResponseEx>> stateMachineFunc)
        {
            // Game and the frame pulse are read when the delegate is invoked, not when it is set,
            // and this component serves as the spin requestor.
            CreateStateMachine = () => stateMachineFunc.Invoke(Game, GameEnvironment.RootScene.GetFramePulse(), this, FeatureAvailabilityByIdProvider);
        }

        protected override GameStateMachine<SpinResponseEx> CreateGameStateMachine()
        {
            if (CreateStateMachine == null)
            {
                // Stores the fallback so that later calls reuse the same factory.
                CreateStateMachine = CreateExtendedGameStateMachine;
            }
            return CreateStateMachine();
        }

        public GameStateMachine<SpinResponseEx> CreateExtendedRespinGameStateMachine()
        {
            return new ExtendedRespinGameStateMachine<SpinResponseEx>(
                Game,
                GameEnvironment.RootScene.GetFramePulse(),
                this,
                FeatureAvailabilityByIdProvider);
        }
        
        public GameStateMachine<SpinResponseEx> CreateExtendedGameStateMachine()
        {
            return new ExtendedGameStateMachine<SpinResponseEx>(
                _game,
                GameEnvironment.RootScene.GetFramePulse(),
                this,
                FeatureAvailabilityByIdProvider);
        }
        
        public GameStateMachine<SpinResponseEx> CreateIdleToBeginFsGameStateMachine()
        {
            return new IdleToBeginFsGameStateMachine<SpinResponseEx>(
                _game,
                GameEnvironment.RootScene.GetFramePulse(),
                this,
                FeatureAvailabilityByIdProvider);
        }
        
        public GameStateMachine<SpinResponseEx> CreateSimpleGameStateMachine()
        {
            // The simple variant takes no feature availability provider.
            return new GameStateMachine<SpinResponseEx>(
                _game,
                GameEnvironment.RootScene.GetFramePulse(),
                this);
        }
    }

    /// <summary>
    /// Maps config dictionaries onto the component. The default path and the replaceViewReels
    /// handler share the state machine, lock control and field-copy steps. Only the default path
    /// applies changeIcons.
    /// </summary>
    public class MultiEngineGameStateMachineWithFeatureManagerConfigBuilder : BaseConfigBuilder<MultiEngineGameStateMachineWithFeatureManagerComponent>
    {
        public MultiEngineGameStateMachineWithFeatureManagerConfigBuilder()
        {
            // Registers ReplaceViewReels as the handler for the replaceViewReels key.
            Builder["replaceViewReels"] = ReplaceViewReels;
        }

        protected override void DefaultConfigInit(System.Collections.Generic.Dictionary<string, object> data, MultiEngineGameStateMachineWithFeatureManagerComponent target)
        {
            InitStateMachine(data, target);
            InitLockControlManager(data, target);
            // Field copying runs after the two explicit initializers, and ChangeIcons runs last.
            JsonUtils.SetFieldsFor(target, data);
            ChangeIcons(data, target);
        }
        
        private void ReplaceViewReels(System.Collections.Generic.Dictionary<string, object> data, MultiEngineGameStateMachineWithFeatureManagerComponent target)
        {
            InitStateMachine(data, target);
            InitLockControlManager(data, target);
            JsonUtils.SetFieldsFor(target, data);
            // Each entry needs an "id"; an unrecognised id is ignored, and a repeated id
            // overwrites the replacer set by an earlier entry.
            var replaceViewReelsList = data["replaceViewReels"].ParseJArray();
            foreach (var replaceData in replaceViewReelsList)
            {
                switch (replaceData["id"].Str())
                {
                    case "replaceViewReelsOnStartSlot":
                        target.IconReplacerOnStartSlot = CreateNoWinReplacer(replaceData);
                        break;
                    case "replaceViewReelsOnGameFieldsSwitch":
                        target.IconReplacerOnGameFieldsSwitch = CreateNoWinReplacer(replaceData);
                        break;
                }
            }
        }

        /// <summary>
        /// Both replacers in the composite get the same target icon ids and game field indexes. A
        /// missing "targetIcons" or "gameFields" key throws KeyNotFoundException from the
        /// dictionary indexer.
        /// </summary>
        private static IIconReplacer CreateNoWinReplacer(System.Collections.Generic.Dictionary<string, object> data)
        {
            var targetIconIds = data["targetIcons"].GetIntArr();
            var willBeActiveGameFieldIndexes = data["gameFields"].GetIntArr();
            
            return new ComplexIconReplacer(
                new RandomViewReelsReplacer(
                    targetIconIds, 
                    willBeActiveGameFieldIndexes), 
                new NoWinLinesIconReplacer(
                    targetIconIds,
                    willBeActiveGameFieldIndexes));
        }

        private void InitStateMachine(System.Collections.Generic.Dictionary<string, object> data,
            MultiEngineGameStateMachineWithFeatureManagerComponent target)
        {
            // Without the key, CreateStateMachine is left as it is, so a null delegate still
            // reaches the lazy fallback. The cast throws if the value is not a string.
            if (data.ContainsKey("stateMachineKey"))
            {
                switch ((string) data["stateMachineKey"])
                {
                    case "RespinGameStateMachine":
                        target.CreateStateMachine = target.CreateExtendedRespinGameStateMachine;
                        break;
                    case "IdleToBeginFsGameStateMachine":
                        target.CreateStateMachine = target.CreateIdleToBeginFsGameStateMachine;
                        break;
                    case "SimpleGameStateMachine":
                        target.CreateStateMachine = target.CreateSimpleGameStateMachine;
                        break;
                    default:
                        // Any unrecognised key value selects the extended machine.
                        target.CreateStateMachine = target.CreateExtendedGameStateMachine;
                        break;
                }
            }
        }

        private void InitLockControlManager(System.Collections.Generic.Dictionary<string, object> data,
            MultiEngineGameStateMachineWithFeatureManagerComponent target)
        {
            if (data.ContainsKey("useLockControlManager"))
            {
                // Convert.ToBoolean accepts a bool or a "true"/"false" string; any other string
                // throws FormatException.
                target.UseLockControlManager = Convert.ToBoolean(data["useLockControlManager"]);
            }
        }
        
        private void ChangeIcons(System.Collections.Generic.Dictionary<string, object> data,
            MultiEngineGameStateMachineWithFeatureManagerComponent target)
        {
            if (data.ContainsKey("changeIcons"))
            {

                // detectIcon is read only when changeIcons is present, and its absence then throws
                // KeyNotFoundException.
                var detectIcon = Convert.ToInt32(data["detectIcon"]);
                var changeIcons = data["changeIcons"].GetIntArr();

                // A single-entry map: detectIcon 5 with changeIcons [1, 2, 3] gives {5: [1, 2,
                // 3]}.
                var map = new System.Collections.Generic.Dictionary<int, int[]>
                {
                    {detectIcon, changeIcons},
                };
                target.IconReplacer = new FromIconToRandomIconsReplacer(map);
            }
        }
    }
}

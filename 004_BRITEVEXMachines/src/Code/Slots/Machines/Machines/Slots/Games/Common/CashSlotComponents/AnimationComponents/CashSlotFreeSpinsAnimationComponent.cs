/*
 * Builds the free-spin animations for a cash slot. OnInitialize registers lazy builders on the
 * begin-free-spin and recovery transitions into free spin, caches the promo flag and finds the
 * jackpot panel. HandleEvent keeps the reel positions from the slot-state init event, which the
 * first-free-spin popup later uses to place itself. The before- and after-win-line overrides
 * assemble feature sets from FeaturesEventDto and disable the bottom panel or cheat area around
 * them. The coins-grab path leaves the panel disabled until its own flow re-enables it at the end.
 */
using Core.Controllers.Infra.Events;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame.Engine;
using ReelsEngine.BaseGame.StateMachine.Result;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.Hierarchy;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Components.Promotions.VegasCashPromo;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.BottomPanel;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new;
using BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions;
using BRITEVEX.Machines.Slots.Games.Common.SlotState;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.AnimationComponents
{
    public class CashSlotFreeSpinsAnimationComponent : DataDrivenFreeSpinsAnimationComponent
    {
        /// <summary>
        /// Feature id whose "Reset Set" runs in the coins-grab flow; setting it to an empty string
        /// replaces that animation with an empty action.
        /// </summary>
        public string JackpotFeatureId = "Reels Jackpot";

        /// <summary>
        /// Stays null until a SlotStateInitEvent arrives; the first-free-spin popup reads it when
        /// its lazy series is built.
        /// </summary>
        private PositionOnReelsDto _positionOnReelsDto;
        private ControlNode _jackpotPanel;
        /// <summary>
        /// Read once in OnInitialize, so a change to the promo flag after initialization is not
        /// picked up here.
        /// </summary>
        private bool _isPromoEnabled;
        private readonly PromotionsRepositoryComponent _promotionsRepositoryComponent;

        public CashSlotFreeSpinsAnimationComponent(
            MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent,
            PromotionsRepositoryComponent promotionsRepositoryComponent)
            : base(machinesEventAggregator, reelsAnimationBuilderComponent, null)
        {
            _promotionsRepositoryComponent = promotionsRepositoryComponent;
        }

        protected override bool HandleEvent(IEvent e)
        {
            var machinesInitEvent = e as SlotStateInitEvent;
            if (machinesInitEvent != null)
            {
                _positionOnReelsDto = machinesInitEvent.PositionOnReelsDto;
            }

            // Always passes the event on, so the base class also handles the init event and all
            // others.
            return base.HandleEvent(e);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            var stateMachine = GameEnvironment.GameStateMachine;
            // Registers builder methods instead of fixed actions; each is called with two spin
            // responses to produce the transition animation.
            stateMachine.BeginFreeSpinToFreeSpin.SetLazyAnimation(BuildBeginFreeSpinToFreeSpinAnimation);
            stateMachine.FreeSpinRecoveryToFreeSpin.SetLazyAnimation(BuildFreeSpinRecoveryToFreeSpinAnimation);

            _isPromoEnabled = _promotionsRepositoryComponent.GetRepository<VegasCashPromoRepository>().PromoEnabled;
            _jackpotPanel = GameEnvironment.RootScene.BfSearch<ControlNode>("jackpot_panel");
        }

        /// <summary>
        /// Order of the result: stop the background sound, add the popup to the feature holder at
        /// reel position 0, play its "show" state back to "default", release it, then restart the
        /// background sound; all of it runs with the bottom panel disabled.
        /// </summary>
        protected virtual AbstractIntervalAction BuildFirstFreeSpinAnimation()
        {
            var holder = GameEnvironment.RootScene.BfSearch<ContainerNode>("holder_feature");
            var popup = new ResourceReference(new SceneObjectResourceSource(SceneFactory, "slot/popups/wildAdded/scene.object"));
            // The popup instance is created when this animation is built, before it runs, so the
            // holder and position actions can refer to it.
            popup.Create();

            return RunWithDisabledBottomPanel(
                new AbstractIntervalAction[]
                {
                    new GCFriendlyLazyAction(() => new SeriesAction(
                        new DispatchEventAction(GameEnvironment.SlotEventDispatcher, 
                            new SimpleEventWithId("StopFreeSpinBackgroundSoundEvent")),
                        new AddChildToHolderAction(holder, popup.Instance),
                        new ChangePositionOnReelAction(_positionOnReelsDto.GetPositionOnReelsEngineDto(0), 0, 0, () => popup.Instance),
                        new WaitAndChangeStateAction("show", "default", popup.ControlInstance),
                        new DisposeResourceAction(popup),
                        new FuncIntervalAction(() =>
                        {
                            popup.DisposeIfNotNull();
                        })
                    )),
                    new DispatchEventAction(
                            GameEnvironment.SlotEventDispatcher,
                            new SimpleEventWithId("PlayFreeSpinBackgroundSoundEvent"))
                });
        }

        protected override AbstractIntervalAction GetFeatureAnimationBeforeWinLines()
        {
            var builder = CompositeActionBuilder.CreateSeriesActionBuilder(FeaturesEventDto);
            // Null stands where the other overrides pass the bottom-panel event, so only the
            // cheat-area event is given here; the matching enable at the end has the same shape.
            builder.Add(new RunCommandAction(new DisableBottomPanelCommand(null, MachinesEventAggregator.DisableCheatArea)));

            // Each set is added only when its feature is present, Expanding Wild first and the
            // coins-grab intro second; with neither present, only the disable and enable commands
            // remain.
            builder.AddSetIfFeatureAvailable("Expanding Wild", "Start Set");
            builder.AddSetIfFeatureAvailable("CoinsGrabFeature", "Intro Set");

            builder.Add(new RunCommandAction(new EnableBottomPanelCommand(null, MachinesEventAggregator.EnableChaetArea)));
            return builder.Build();
        }

        protected override AbstractIntervalAction GetFeatureAnimationAfterWinLines()
        {
            var builder = CompositeActionBuilder.CreateSeriesActionBuilder(FeaturesEventDto);
            // The disable is not undone in this method; GetCoinsGrabFeatureAnimationFlow ends by
            // enabling the panel and cheat area again.
            builder.AddActionIfFeatureAvailable("CoinsGrabFeature", new RunCommandAction(new DisableBottomPanelCommand(MachinesEventAggregator.DisableBottomPanel, MachinesEventAggregator.DisableCheatArea)));

            if (FeaturesEventDto.IsFeatureAvailable("CoinsGrabFeature"))
            {
                builder.Add(GetCoinsGrabFeatureAnimationFlow());
            }

            return builder.Build();
        }

        protected virtual bool IsFirstFreeSpin(SpinResponseEx spinResponseEx)
        {
            return new IsFirstFreeSpinsDetectorCommand(spinResponseEx).GetCommandResult();
        }

        private AbstractIntervalAction BuildBeginFreeSpinToFreeSpinAnimation(SpinResponseEx spinResponseEx, SpinResponseEx responseEx)
        {
            // With a first free spin the popup sequence plays; on any later spin only the
            // background sound is restarted.
            if (IsFirstFreeSpin(spinResponseEx))
            {
                return BuildFirstFreeSpinAnimation();
            }

            return new DispatchEventAction(
                            GameEnvironment.SlotEventDispatcher,
                            new SimpleEventWithId("PlayFreeSpinBackgroundSoundEvent"));
        }

        private AbstractIntervalAction BuildFreeSpinRecoveryToFreeSpinAnimation(SpinResponseEx spinResponseEx, SpinResponseEx responseEx)
        {
            // Parallel, so the sound restart and the jackpot panel's "game_mania" state start
            // together after recovery.
            var builder = ParallelActionBuilder.CreateActionBuilder();
            builder.Add(
                new DispatchEventAction(
                    GameEnvironment.SlotEventDispatcher,
                    new SimpleEventWithId("PlayFreeSpinBackgroundSoundEvent")));

            if (_isPromoEnabled)
            {
                builder.Add(
                 new ChangeStateAction("game_mania", () => _jackpotPanel.StateMachine, false));
            }

            return builder.Build();
        }

        /// <summary>
        /// Runs the coins-grab "End Set", re-enables max-bet spins, plays the jackpot reset,
        /// enables the bottom panel and cheat area, then asks for queued popups in their custom
        /// order.
        /// </summary>
        private AbstractIntervalAction GetCoinsGrabFeatureAnimationFlow()
        {
            AbstractIntervalAction jackpotIntroAnimation = JackpotFeatureId == string.Empty
                ? new EmptyIntervalAction(0)
                : FeaturesEventDto.GetAnimationById(JackpotFeatureId, "Reset Set");

            return new SeriesAction(
                FeaturesEventDto.GetAnimationById("CoinsGrabFeature", "End Set"),
                new DispatchEventAction(GameEnvironment.SlotEventDispatcher, new SimpleEventWithId("EnableMaxBetSpin")),
                jackpotIntroAnimation,
                new RunCommandAction(new EnableBottomPanelCommand(MachinesEventAggregator.EnableBottomPanel, MachinesEventAggregator.EnableChaetArea)),
            new RunCommandAction(new DispatchEventCommand(GameEnvironment.SlotEventDispatcher, new ShowPopupInCustomOrderEvent())));
        }
    }
}

/*
 * Builds the regular-spin animations for a cash slot. OnInitialize finds the messenger and jackpot
 * panel nodes, caches the promo flag and sets ShowPromoMessege as the lazy animation for the
 * init-to-idle transition. A "RespinEnd" event switches those nodes back at once and requests
 * queued popups. When the coins-grab feature is present, both line-animation overrides play the
 * coins-grab flow in place of the base win-line animation. That flow begins with a fresh copy of
 * the before-win-lines animation.
 */
using Core.Controllers.Infra.Events;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame.Engine;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Components.Promotions.VegasCashPromo;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.Builders;
using BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.AnimationComponents.Obsolete;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.BottomPanel;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.AnimationComponents
{
    public class CashSlotRegularSpinAnimationComponent : DataDrivenRegularSpinAnimationComponent
    {
        /// <summary>
        /// An empty string makes the coins-grab flow use an empty action in place of this feature's
        /// "Reset Set".
        /// </summary>
        public string JackpotFeatureId = "Reels Jackpot";

        private ControlNode _messenger;
        private ControlNode _jackpotPanel;
        private readonly PromotionsRepositoryComponent _promotionsRepositoryComponent;
        /// <summary>
        /// Set once in OnInitialize and shared by ShowPromoMessege and the "RespinEnd" handler.
        /// </summary>
        private bool _isPromoEnabled;

        public CashSlotRegularSpinAnimationComponent(
            MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent,
            PromotionsRepositoryComponent promotionsRepositoryComponent) :
                base(machinesEventAggregator, reelsAnimationBuilderComponent, null)
        {
            _promotionsRepositoryComponent = promotionsRepositoryComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _messenger = GameEnvironment.RootScene.BfSearch<ControlNode>("messenger");
            _jackpotPanel = GameEnvironment.RootScene.BfSearch<ControlNode>("jackpot_panel");
            GameEnvironment.GameStateMachine.InitToIdle.SetLazyAnimation(ShowPromoMessege);

            _isPromoEnabled = _promotionsRepositoryComponent.GetRepository<VegasCashPromoRepository>().PromoEnabled;
        }
        /// <summary>
        /// The messenger is always shown; with the promo on, the jackpot panel's "game_mania" state
        /// and the welcome popup event run in parallel with it.
        /// </summary>
        private AbstractIntervalAction ShowPromoMessege()
        {
            var builder = ParallelActionBuilder.CreateActionBuilder();
            builder.Add(new ChangeStateAction("show", () => _messenger.StateMachine, false));

            if (_isPromoEnabled)
            {
                builder.Add(
                    new ChangeStateAction("game_mania", () => _jackpotPanel.StateMachine, false));

                builder.Add(new ShowPopupAction(
                    "ShowWelcomeGameManiaPopupEvent",
                    GameEnvironment.SlotEventDispatcher,
                    null));
            }  

            return builder.Build();
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (SimpleEventWithId.IsSimpleEvent(e, "RespinEnd"))
            {
                // The states are switched directly, not as queued animation actions, so they
                // change the moment the event is handled.
                StateHelpers.ToState(_messenger, "show");

                if (_isPromoEnabled)
                {
                    StateHelpers.ToState(_jackpotPanel, "game_mania");
                }

                // Executed immediately, outside any animation sequence.
                new DispatchEventCommand(GameEnvironment.SlotEventDispatcher, new ShowPopupInCustomOrderEvent()).Execute();
            }

            return base.HandleEvent(e);
        }

        protected override AbstractIntervalAction GetFeatureAnimationBeforeWinLines()
        {
            var builder = SeriesActionBuilder.CreateActionBuilder(GameStatistics.AnimationRuntime.Points.UpdateInnerCounters);

            // The reels-jackpot animation always comes first and receives a command that enables
            // the bottom panel and cheat area.
            builder.Add(new ReelsJackpotBeforeWinlinesByMultiReelAnimationCommandOld(FeaturesEventDto,
                new EnableBottomPanelCommand(MachinesEventAggregator.EnableBottomPanel, MachinesEventAggregator.EnableChaetArea), GameEnvironment.SlotState)
                .GetCommandResult());

            if (FeaturesEventDto.IsFeatureAvailable("CoinsGrabFeature"))
            {
                // With coins grab, both the panel and the cheat area are disabled and stay
                // disabled; GetCoinsGrabFeatureAnimationFlow enables them again at its end.
                builder.Add(
                new SeriesAction(
                    new RunCommandAction(
                        new DisableBottomPanelCommand(MachinesEventAggregator.DisableBottomPanel,
                                                       MachinesEventAggregator.DisableCheatArea)),
                        FeaturesEventDto.GetAnimationById("CoinsGrabFeature", "Intro Set")));
            }
            else
            {
                // Without coins grab, only the cheat area is disabled, and it is re-enabled right
                // after the Expanding Wild "Start Set".
                builder.Add(
                new SeriesAction(
                    new RunCommandAction(
                        new DisableBottomPanelCommand(null, MachinesEventAggregator.DisableCheatArea)),
                    new GetFeatureAnimationCommand(FeaturesEventDto, "Expanding Wild", "Start Set").GetCommandResult(),
                    new RunCommandAction(
                        new EnableBottomPanelCommand(null, MachinesEventAggregator.EnableChaetArea))));
            }
            
            return builder.Build();
        }

        protected override AbstractIntervalAction GetFeatureAnimationDuringGeneralWinLines()
        {
            // Built from the response currently held by the idle state.
            return new ReelsJackpotDuringWinlinesForMultiReelAnimationCommandOld(
                StateMachine.Idle.CurrentResponse,
                GameEnvironment.SlotEventDispatcher,
                FeaturesEventDto,
                GameEnvironment.SlotState).GetCommandResult();
        }

        protected override AbstractIntervalAction BuildRegularLineAnimation(
            SpinResponseEx currentResponse, 
            SpinResponseEx previousResponse, 
            PlayAnimationContext playAnimationContext, 
            bool playGeneralWinAfterBonus = true)
        {
            // Checked before the respin test, so a coins-grab spin plays its flow even when the
            // respin has finished.
            if (FeaturesEventDto.IsFeatureAvailable("CoinsGrabFeature"))
            {
                return GetCoinsGrabFeatureAnimationFlow();
            }

            // A finished respin gets no win-line animation here.
            if (currentResponse.Respin.IsRespinFinished)
            {
                return new EmptyIntervalAction();
            }
            
            // Only the first three arguments are forwarded to the base implementation.
            return base.BuildRegularLineAnimation(currentResponse, previousResponse, playAnimationContext);
        }

        protected override AbstractIntervalAction BuildAutospinsLineAnimation(
            SpinResponseEx currentResponse, 
            SpinResponseEx previousResponse, 
            PlayAnimationContext playAnimationContext)
        {
            // Autospins take the same coins-grab route as regular spins; otherwise the base
            // autospin animation plays.
            if (FeaturesEventDto.IsFeatureAvailable("CoinsGrabFeature"))
            {
                return GetCoinsGrabFeatureAnimationFlow();
            }

            return base.BuildAutospinsLineAnimation(currentResponse, previousResponse, playAnimationContext);
        }

        protected virtual AbstractIntervalAction GetCoinsGrabFeatureAnimationFlow()
        {
            AbstractIntervalAction jackpotIntroAnimation = JackpotFeatureId == string.Empty
                ? new EmptyIntervalAction()
                : FeaturesEventDto.GetAnimationById(JackpotFeatureId, "Reset Set");

            // Sequence: the before-win-lines series (reels jackpot, then disable plus coins-grab
            // intro), the coins-grab "End Set", re-enable max-bet spins, the jackpot reset, enable
            // panel and cheat area, then request popups in their custom order.
            return new SeriesAction(
                GetFeatureAnimationBeforeWinLines(),
                FeaturesEventDto.GetAnimationById("CoinsGrabFeature", "End Set"),
                new DispatchEventAction(GameEnvironment.SlotEventDispatcher, new SimpleEventWithId("EnableMaxBetSpin")),
                jackpotIntroAnimation,
                new RunCommandAction(new EnableBottomPanelCommand(MachinesEventAggregator.EnableBottomPanel, MachinesEventAggregator.EnableChaetArea)),
                new RunCommandAction(new DispatchEventCommand(GameEnvironment.SlotEventDispatcher, new ShowPopupInCustomOrderEvent())));
        }
    }
}

/*
 * Builds the Game312 free-spin win animation. When the free-spin multiplier is at least 2 and
 * lands on a detected super stack, it also plays a multiplier effect next to the usual win
 * animation. OnInitialize creates the multiplier view, the stack detector and the lazy
 * anticipation animation; OnStart then attaches the multiplier particle to the bottom panel's
 * total-win text, so it relies on the multiplier already existing. For each response,
 * CreateFreeSpinAnimation returns one of three plans: the plain base animation, the sound-wrapped
 * base animation, or the sound-wrapped pair of multiplier effect and blink-ended win animation.
 */
using Autofac;
using Evtero;
using Evtero.Actions;
using Evtero.Log;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game311;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Steps;
using BRITEVEX.Shared.Common.Steps.Common;
using BRITEVEX.Shared.Common.Views.Overlays;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using ReelsEngine.Components;
using ReelsEngine.LineAnimations;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.ReelsSceneObjects.Data;
using BRITEVEX.Machines.Slots.Components.Configs;
using BRITEVEX.Machines.Slots.Components.Interfaces;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public class GiantWolfFreeSpinAnimationComponent : FreespinAnimationComponent
    {
        /// <summary>
        /// Multipliers below this skip the multiplier effect; for example, FreeSpinsMultiplier 1
        /// returns only the sound-wrapped base animation.
        /// </summary>
        private const int MinMultiplier = 2;
        private const int MinSize = 2;

        private GiantWolfMultipler _multiplier;
        private MachinesEventAggregator _machinesEventAggregator;
        private readonly GiantWolfBottomPanelComponent _bottomPanelComponent;
        private readonly FreeSpinsSoundWithStatesComponent _fsSound;
        private SuperStackDetector _stackDetector;

        public GiantWolfFreeSpinAnimationComponent(MachinesEventAggregator machinesEventAggregator, GiantWolfBottomPanelComponent bottomPanelComponent, FreeSpinsSoundWithStatesComponent fsSound)
        {
            _machinesEventAggregator = machinesEventAggregator;
            _bottomPanelComponent = bottomPanelComponent;
            _fsSound = fsSound;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            InitMultiplier();
            CreateStackDetector();
            InitAnticipationBehavior();
        }

        private void InitMultiplier()
        {
            _multiplier = new GiantWolfMultipler(GameEnvironment.RootScene);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _multiplier.InitParticle(_bottomPanelComponent.TotalWinText);
        }

        private void CreateStackDetector()
        {
            // The search area is the whole slot grid (columns by rows), and the smallest stack it
            // accepts is 2x2.
            _stackDetector = new GiantWolfStackDetector(new Size(MinSize, MinSize), new Size(Params.SlotColumns, Params.SlotRows), new int[0]);
        }

        private void InitAnticipationBehavior()
        {
            var gameStateMachine = GameEnvironment.GameStateMachine;

            var actionPlanBuilder = GameEnvironment.GetActionPlanBuilder<GiantWolfActionPlanBuilder>();

            // The delegate builds the anticipation plan from the transition's ViewReels and the
            // current anticipation, free-spin and sound settings each time it is invoked.
            gameStateMachine.MakeRequestToStopBeginGift.SetLazyAnimation
            (
                transition =>
                    actionPlanBuilder.CheckAnticipationsBehavior(transition.ViewReels,
                        GameEnvironment.GameConfig.AnticipationConfig,
                        GameEnvironment.GameConfig.FreeSpinConfig,
                        GameEnvironment.FreeSpinSoundModel)
            );
        }

        protected override AbstractIntervalAction CreateFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            var a = base.CreateFreeSpinAnimation(apb, response);

            // Without win lines, the base animation is returned unchanged, with no sound lowering.
            if (response.WinLines.Count == 0)
                return a;

            // Every plan returned from here on is wrapped, so the free-spin sound is lowered
            // before the win animation and raised after it.
            var soundWrap = WrapWithSoundAction(a);

            if (response.FreeSpinsMultiplier < MinMultiplier)
                return soundWrap;

            // The multiplier effect plays only when a valid stack is found among the winning
            // positions and a stopped entity sits at that stack's position.
            var stack = _stackDetector.GetSuperStack(response.ViewReels, response.WinLines);

            if (!stack.IsValid)
                return soundWrap;

            var entity = GameEnvironment.ReelEngine.GetStopedEntity(stack.Position.X, stack.Position.Y);

            if (entity == null)
                return soundWrap;

            // The line blink end is appended after the base animation, inside the branch that runs
            // alongside the multiplier.
            a = new SequenceAction(a, RegularWildActionPlans.Line.EndBlink(GameEnvironment.LineRenderObject, GameEnvironment.GameConfig.FreeSpinConfig.BlinkDuration));


            var position = entity.Get<Vector2D>(GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position));

            // The multiplier display and the win animation run in parallel, and the whole parallel
            // action is then wrapped in the sound lowering and raising.
            return WrapWithSoundAction(new ParallelAction
            (
                ShowMultiplier(response.FreeSpinsMultiplier, stack.Size, position, response.WinAmount),
                a

            ));
        }

        /// <summary>
        /// HighSound fires only after the wrapped action has completed.
        /// </summary>
        private AbstractIntervalAction WrapWithSoundAction(AbstractIntervalAction action)
        {
            return new SequenceAction
            (
                new FuncAction(() => { _fsSound.LowSound(); }),
                action,
                new FuncAction(() => { _fsSound.HighSound(); })
            );
        }

        /// <summary>
        /// Disables the bottom panel while the multiplier is shown and its particle moves. It then
        /// writes amount as the total win, re-enables the panel and finishes with a 1000 delay.
        /// </summary>
        private AbstractIntervalAction ShowMultiplier(int value, Size size, Vector2D position, double amount)
        {
            return new SequenceAction
            (
                new FuncAction(() => { _machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing); }),
                _multiplier.Show(value, size, position),
                _multiplier.MoveParticle(),
                new FuncAction(() => _bottomPanelComponent.TotalWinInfoPresenter.SetTotalWin(amount)),
                new FuncAction(() => { _machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing); }),
                ActionPlans.Delay(1000f)
            );
        }
    }
}

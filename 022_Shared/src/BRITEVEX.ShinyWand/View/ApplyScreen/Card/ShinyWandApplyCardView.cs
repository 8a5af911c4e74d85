/*
 * Card view for the apply screen. It hosts an external card node and switches the card's look
 * through state machine events. It reports touch down, and touch up or cancel, as two events. It
 * runs a one-second spinner for press-and-hold, with progress driven by an Animator tied to the
 * game frame pulse. Only one animator is kept at a time: starting or stopping the spinner, or
 * disposing the view, disposes the previous animator.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyWand.View.ApplyScreen.Card
{
    [SceneResource("ShinyWand/ApplyScreen/sceneApplyCard.object", ScreenConstructor.SharedCM, SceneVersion.V3)]
    public class ShinyWandApplyCardView : ShinyWandViewBase, IShinyWandApplyCardView
    {
        private const int HoldDurationMs = 1000;

        public ControlNode _cardContainer;
        public ContainerNode _cardPlaceholder;
        public ButtonNode _cardBtn;
        public ControlNode _spinner;
        public ProgressBarNode _spinnerProgress;

        /// <summary>
        /// Holds the current spinner animator, or null when idle. It is replaced on each RunSpinner
        /// and cleared when the run finishes or is stopped.
        /// </summary>
        private Animator _spinnerAnimator;

        public event Action Touched = () => { };
        public event Action TouchedUp = () => { };

        public ShinyWandApplyCardView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            _cardBtn.TouchEvent += OnCardTouch;
        }

        public int LongTapDurationMs => HoldDurationMs;

        public void AddCardView(AbstractNode card)
        {
            _cardPlaceholder.AddChild(card);
        }

        public void Explode()
        {
            _cardContainer.PostStateMachineEvent("explode");
        }

        public async Task RunSpinner(CancellationToken token)
        {
            StopSpinnerAnimation();
            var animator = new Animator(Game.FramePulse);
            _spinnerAnimator = animator;
            _spinner.PostStateMachineEvent("run");
            // Cancelling the token disposes the animator so the running animation stops. The
            // registration is released when the block exits.
            using (token.Register(animator.Dispose))
            {
                // Progress is linear from 0 to 1. With t at 0.25 the value is 0 + (1 - 0) * 0.25 =
                // 0.25.
                await animator.Animate(LongTapDurationMs, 0f, 1f, SetSpinnerProgress, (from, to, t) => from + (to - from) * t);
            }
            // The field is cleared only if no newer RunSpinner or StopSpinner has replaced it.
            // This keeps an older run that finishes late from dropping a newer animator.
            if (ReferenceEquals(_spinnerAnimator, animator))
            {
                _spinnerAnimator = null;
            }
        }

        public void StopSpinner()
        {
            StopSpinnerAnimation();
            SetSpinnerProgress(0f);
            _spinner.PostStateMachineEvent("stop");
        }

        public void MakeRegular()
        {
            _cardContainer.PostStateMachineEvent("regular");
        }

        public void MakeSpecial()
        {
            _cardContainer.PostStateMachineEvent("special");
        }

        public void MakeShiny()
        {
            _cardContainer.PostStateMachineEvent("shiny");
        }

        public void Minimize()
        {
            _cardContainer.PostStateMachineEvent("minimize");
        }

        private void OnCardTouch(WidgetNode widget, AbstractTouchEvent e)
        {
            // Touch down raises Touched. A normal release and a cancelled touch both raise
            // TouchedUp, so an interrupted hold ends the same way as a release.
            e.FilterEvent<TouchEvent>(() => Touched());
            e.FilterEvent<UpEvent>(() => TouchedUp());
            e.FilterEvent<CancelTouchEvent>(() => TouchedUp());
        }

        private void SetSpinnerProgress(float value)
        {
            if (_spinnerProgress != null)
            {
                _spinnerProgress.Numeric.SetValues(0, value, 1f);
            }
        }

        private void StopSpinnerAnimation()
        {
            var animator = _spinnerAnimator;
            _spinnerAnimator = null;
            animator?.Dispose();
        }

        protected override void InitializeComponents()
        {
            _cardContainer = _sceneObject.FindById<ControlNode>("cardContainer");
            _cardPlaceholder = _cardContainer.FindById<ContainerNode>("cardPlaceholder");
            _cardBtn = _cardContainer.FindById<ButtonNode>("cardBtn");
            _spinner = _sceneObject.FindById<ControlNode>("spinner");
            _spinnerProgress = _spinner.FindById<ProgressBarNode>("spinnerProgress");
            base.InitializeComponents();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopSpinnerAnimation();
                _cardBtn.TouchEvent -= OnCardTouch;
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * A tutorial arrow control loaded from a scene resource. Each of the four ArrowModes methods posts
 * a named event to the ArrowModes object's state machine. Both the close button and Cancel raise
 * CloseButtonClicked. The constructor subscribes to _closeBtn, so the lookups in
 * InitializeComponents must already have run by then.
 */
using System;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero;

namespace BRITEVEX.Shared.Boosters.Views
{
    [SceneResource("Extras/Tutorial/sceneTutorialArrow.object")]
    public class BoostersTutorialArrow : UIControl, ICancallable
    {
        protected SceneObject _arrowModes;
        protected Button _closeBtn;

        public BoostersTutorialArrow(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _closeBtn.Clicked += () => this.CloseButtonClicked();
        }

        /// <summary>
        /// Starting with an empty delegate means raising the event with no subscribers does not
        /// throw.
        /// </summary>
        public event Action CloseButtonClicked = () => { };

        /// <summary>
        /// Cancelling has the same effect as a click on the close button.
        /// </summary>
        public void Cancel()
        {
            this.CloseButtonClicked();
        }

        /// <summary>
        /// Returns the same instance so the call can be chained when the arrow is set up for the
        /// payment page.
        /// </summary>
        public BoostersTutorialArrow ForPaymentPage()
        {
            ArrowModes_ShowIntroBoosters();
            return this;
        }

        public void ArrowModes_ShowIntroBoosters()
        {
            // The event name must match a transition in the scene's state machine.
            _arrowModes.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowIntroBoosters"));
        }

        public void ArrowModes_ShowLoopBuyButton()
        {
            _arrowModes.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowLoopBuyButton"));
        }

        public void ArrowModes_ShowIntroBuyButton()
        {
            _arrowModes.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowIntroBuyButton"));
        }

        public void ArrowModes_ShowLoopBoosters()
        {
            _arrowModes.StateMachine.PostEvent(new ParamEvent<FastString>((FastString)"ShowLoopBoosters"));
        }

        protected override void InitializeComponents()
        {
            _arrowModes = _sceneObject.FindById<SceneObject>(FastString.Make("ArrowModes"));
            _closeBtn = _arrowModes.FindById<Button>(FastString.Make("CloseBtn"));

            // The base initialization runs after both lookups.
            base.InitializeComponents();
        }
    }
}

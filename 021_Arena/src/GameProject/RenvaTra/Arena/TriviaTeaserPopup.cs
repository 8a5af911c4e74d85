/*
 * Popup view for a three-button trivia question, built from one of the three scenes listed in
 * MultiSceneResource and chosen by index at creation. InitializeComponents looks up the teaser
 * node and its yes, no and close buttons. The constructor wires their clicks to ChoiceMadeAction,
 * each with its ChoiceIndex. The close button and the back button also raise ClosePopupAction, so
 * a listener sees the choice first and the close request second. The animation methods only send
 * named events to the state machines of the teaser and the buttons; the owner of the popup decides
 * when to play them.
 */
using System;
using ContentSystem.Scenes;
using Evtero;
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Content;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.TriviaTeaser
{
    [SceneResource("TriviaTeaser/Popups/sceneFirstQuestion@.object")]
    [MultiSceneResource(SceneVersion.V3,
        "TriviaTeaser/Popups/sceneFirstQuestion@.object",
        "TriviaTeaser/Popups/sceneSecondQuestion@.object",
        "TriviaTeaser/Popups/sceneThirdQuestion@.object")]
    public class TriviaTeaserPopup : PopupV3<Unit>
    {
        //-------------------------------------------------------------------------
        // Events
        //-------------------------------------------------------------------------
        public event Action<ChoiceIndex> ChoiceMadeAction = id => {};
        /// <summary>
        /// Both events start with an empty handler, so raising them with no subscriber does not
        /// throw a null reference.
        /// </summary>
        public event Action ClosePopupAction = () => {};
        //-------------------------------------------------------------------------
        // Public
        //-------------------------------------------------------------------------
        public TriviaTeaserPopup(ContainerNode node, IHierarchicContentManager contentManager) : base(node, contentManager)
        {
            // The buttons and teaser must already be found by InitializeComponents when this body
            // runs, since these subscriptions and Teaser_Show dereference them.
            _yesBtn.Clicked += () => OnChoiceButtonClicked(ChoiceIndex.True);
            _noBtn.Clicked += () => OnChoiceButtonClicked(ChoiceIndex.False);
            _closeBtn.Clicked += () => OnChoiceButtonClicked(ChoiceIndex.Close);
            // Subscribed after the choice handler, so a close click reports ChoiceIndex.Close
            // before ClosePopupAction fires.
            _closeBtn.Clicked += ClosePopup;

            Teaser_Show();
        }

        protected override void OnBackButton()
        {
            // Same order as the close button: report the Close choice, then request closing.
            OnChoiceButtonClicked(ChoiceIndex.Close);
            ClosePopupAction();
        }

        private void ClosePopup()
        {
            ClosePopupAction();
        }

        private void OnChoiceButtonClicked(ChoiceIndex chooseId)
        {
            ChoiceMadeAction(chooseId);
        }

        // --------------- ANIMATIONS ----------------> BEGIN
        public void Teaser_Default()
        {
            _teaser.StateMachine.SendEvent(new ParamEvent<string>("default"));
        }
        public void Teaser_Show()
        {
            _teaser.StateMachine.SendEvent(new ParamEvent<string>("show"));
        }
        public void Teaser_Win()
        {
            _teaser.StateMachine.SendEvent(new ParamEvent<string>("win"));
        }
        public void Teaser_Lose()
        {
            _teaser.StateMachine.SendEvent(new ParamEvent<string>("lose"));
        }

        public void YesBtn_Up()
        {
            _yesBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }
        public void NoBtn_Up()
        {
            _noBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }
        // --------------- ANIMATIONS ----------------> END

        //-------------------------------------------------------------------------
        // Methods (Protected)
        //-------------------------------------------------------------------------
        protected override void InitializeComponents()
        {
            // The three buttons are searched for under the teaser node, so in every listed scene
            // they must sit inside it.
            _teaser = _sceneObject.FindById<ControlNode>("teaser");
            _yesBtn = _teaser.FindById<ButtonNode>("yesBtn");
            _noBtn = _teaser.FindById<ButtonNode>("noBtn");
            _closeBtn = _teaser.FindById<ButtonNode>("closeBtn");

            base.InitializeComponents();
        }

        //-------------------------------------------------------------------------
        // Fields
        //-------------------------------------------------------------------------
        public ControlNode _teaser;
        public ButtonNode _yesBtn;
        public ButtonNode _noBtn;
        public ButtonNode _closeBtn;
    }
}

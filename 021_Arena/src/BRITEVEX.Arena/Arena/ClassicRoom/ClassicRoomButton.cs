/*
 * Wraps a baked lobby scene object holding a button container and a notification area.
 * InitializeComponents resolves the child widgets by id. The constructor then forwards the inner
 * button's clicks to the Clicked event. The other methods change the button's touch state and
 * visibility, write a count sentence into the notification's second line, or post named events to
 * the state machines of the notification and the container. Each event name must match a state
 * defined in the scene resource.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using BRITEVEX.Shared.Common.Views.Labels;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Arena.Arena.ClassicRoom
{
    /// <summary>
    /// Baked code for scene / Lobby / sceneClassicRoomButton
    /// </summary>
    [SceneResource("Lobby/sceneClassicRoomButton@.object", ScreenConstructor.Injected)]
    public class ClassicRoomButton : UIControl
    {
        /// <summary>
        /// The following text fields live under _notification, not directly under the root.
        /// </summary>
        protected TextSceneObject _line2Txt;
        protected TextSceneObject _line1Txt;
        protected Button _slotoClassicsButton;
        /// <summary>
        /// Called when [clicked]
        /// </summary>
        public event Action Clicked = () => { };

        public int Offset
        {
            // The container's model width, read at each call, so it reflects the current layout
            // size.
            get { return _slotoClassicsButtonContainer.Model.Size.Width; }
        }

        protected SceneObject _notification;
        protected SceneObject _slotoClassicsButtonContainer;
        protected TextSceneObject _line3Txt;
        public ClassicRoomButton(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            // This line uses _slotoClassicsButton, so InitializeComponents must already have
            // resolved that field when the body runs.
            _slotoClassicsButton.Clicked += () => Clicked();
        }

        /// <summary>
        /// Shows the notification with machines count.
        /// </summary>
        /// <param name="count">The count.</param>
        public void ShowNotificationWithMachinesCount(int count)
        {
            // Writes only the second line and picks singular or plural from the count: 1 gives "1
            // new game will be" and 3 gives "3 new games will be". Zero and negative counts take
            // the plural, as in "0 new games will be".
            _line2Txt.Text = $"{count} new {(count == 1 ? "game" : "games")} will be";
        }

        public void SetTouchable(bool isTouchable)
        {
            _slotoClassicsButton.IsTouchable = isTouchable;
        }

        public void SetVisible(bool isVisible)
        {
            _slotoClassicsButton.Visible = isVisible;
        }

        public void Notification_ShowNotification2()
        {
            _notification.StateMachine.PostEvent(new ParamEvent<FastString>("ShowNotification2"));
        }


        public void Notification_ShowNotification1()
        {
            _notification.StateMachine.PostEvent(new ParamEvent<FastString>("ShowNotification1"));
        }


        public void Notification_ShowEmpty()
        {
            _notification.StateMachine.PostEvent(new ParamEvent<FastString>("ShowEmpty"));
        }


        public void SlotoClassicsButtonContainer_ShowSlotoClassics()
        {
            _slotoClassicsButtonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowSlotoClassics"));
        }


        public void SlotoClassicsButtonContainer_ShowBackToLobby()
        {
            _slotoClassicsButtonContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBackToLobby"));
        }

        protected override void InitializeComponents()
        {
            // The notification and the container are found first, because the text fields and the
            // button are looked up beneath them rather than from the root.
            _notification = _sceneObject.FindById<SceneObject>(FastString.Make("Notification"));
            _slotoClassicsButtonContainer = _sceneObject.FindById<SceneObject>(FastString.Make("SlotoClassicsButtonContainer"));
            _line3Txt = _notification.FindById<TextSceneObject>(FastString.Make("Line3Txt"));
            _line2Txt = _notification.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _line1Txt = _notification.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
            _slotoClassicsButton = _slotoClassicsButtonContainer.FindById<Button>(FastString.Make("SlotoClassicsButton"));
            // The base implementation runs only after all fields are assigned.
            base.InitializeComponents();
        }
    }
}

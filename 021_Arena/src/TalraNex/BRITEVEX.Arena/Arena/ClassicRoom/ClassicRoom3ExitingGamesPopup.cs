/*
 * Drives the popup that announces newly unlocked games. The popup's result type is Unit. The
 * constructor labels the OK button and wires both the close and OK buttons to close the popup.
 * WithMachinesCount picks the "Show{n}" state of the UnlockedGamesValue state machine from a count
 * and returns the popup for chaining. The separate Show1 to Show9 methods post one fixed state
 * each. The scene only has states for one to nine, so other counts fall back to Show3.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Arena.Arena.ClassicRoom
{
    /// <summary>
    /// Baked code for scene / Popups / ExcitingGamesUnlock / scene3ExcitingGamesUnlocked
    /// </summary>
    [SceneResource("Popups/ExcitingGamesUnlock/scene3ExcitingGamesUnlocked@.object", ScreenConstructor.Injected)]
    public class ClassicRoom3ExitingGamesPopup : Popup<Unit>
    {
        protected TextSceneObject _line2Txt;
        protected TextSceneObject _line1Txt;
        protected Button _okBtn;
        protected SceneObject _unlockedGamesValue;
        protected Button _closeBtn;
        protected TextSceneObject _btnName;
        public ClassicRoom3ExitingGamesPopup(SceneObject rootSceneObject) : base(rootSceneObject)
        {
            _btnName.Text = AppResources.Popups_btnName_Ok;
            HandleCloseButton(_closeBtn);
            // OK closes with Unit.Nothing, the only value a Unit popup can return.
            _okBtn.Clicked += () => DoClose(Unit.Nothing);
        }

        /// <summary>
        /// Meant to be chained right after creating the popup. The returned instance is the same
        /// popup.
        /// </summary>
        public ClassicRoom3ExitingGamesPopup WithMachinesCount(int count)
        {
            string showState;
            // Only counts from 1 to 9 map to their own state. For example, 5 gives "Show5".
            if (0 < count && count < 10)
            {
                showState = $"Show{count}";
            }
            else
            {
                // Zero, negatives and values of 10 or more all show "Show3". For example, 0, 10
                // and -2 each give "Show3".
                showState = "Show3";
            }

            _unlockedGamesValue.StateMachine.PostEvent(new ParamEvent<FastString>(showState));
            return this;
          }

        /// <summary>
        /// Each of these methods posts one hard-coded state and skips the range check in
        /// WithMachinesCount.
        /// </summary>
        public void UnlockedGamesValue_Show8()
        {
            _unlockedGamesValue.StateMachine.PostEvent(new ParamEvent<FastString>("Show8"));
        }


        public void UnlockedGamesValue_Show9()
        {
            _unlockedGamesValue.StateMachine.PostEvent(new ParamEvent<FastString>("Show9"));
        }


        public void UnlockedGamesValue_Show4()
        {
            _unlockedGamesValue.StateMachine.PostEvent(new ParamEvent<FastString>("Show4"));
        }


        public void UnlockedGamesValue_Show5()
        {
            _unlockedGamesValue.StateMachine.PostEvent(new ParamEvent<FastString>("Show5"));
        }


        public void UnlockedGamesValue_Show6()
        {
            _unlockedGamesValue.StateMachine.PostEvent(new ParamEvent<FastString>("Show6"));
        }


        public void UnlockedGamesValue_Show7()
        {
            _unlockedGamesValue.StateMachine.PostEvent(new ParamEvent<FastString>("Show7"));
        }


        public void UnlockedGamesValue_Show1()
        {
            _unlockedGamesValue.StateMachine.PostEvent(new ParamEvent<FastString>("Show1"));
        }


        public void UnlockedGamesValue_Show2()
        {
            _unlockedGamesValue.StateMachine.PostEvent(new ParamEvent<FastString>("Show2"));
        }


        public void UnlockedGamesValue_Show3()
        {
            _unlockedGamesValue.StateMachine.PostEvent(new ParamEvent<FastString>("Show3"));
        }

        protected override void InitializeComponents()
        {
            _line2Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line2Txt"));
            _line1Txt = _sceneObject.FindById<TextSceneObject>(FastString.Make("Line1Txt"));
            _okBtn = _sceneObject.FindById<Button>(FastString.Make("OkBtn"));
            // UnlockedGamesValue owns the state machine that every Show call targets.
            _unlockedGamesValue = _sceneObject.FindById<SceneObject>(FastString.Make("UnlockedGamesValue"));
            _closeBtn = _sceneObject.FindById<Button>(FastString.Make("CloseBtn"));
            // BtnName is looked up under _okBtn, so the OK button must be found first.
            _btnName = _okBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}

/*
 * Developer popup for picking a bonus cheat. The Win and Lose buttons choose the cheat type, a
 * text box holds an optional value, Submit raises OnAcceptCheat with both, and Close closes the
 * popup and then raises OnClosePopup. Both events start with empty handlers, so they can be raised
 * without a null check.
 */
using Evtero.Events;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Model.Game;
using SYDENOR.Common.UI;
using ContentSystem.Scenes;
using Evtero.Content;

namespace BRITEVEX.Machines.Slots.Components.Dev.BonusCheats
{
    [SceneResource("Dev/BonusCheatPopup/cheat.object", ScreenConstructor.Ftue, SceneVersion.CURRENT)]
    public class BonusCheatPopup : PopupV3<Evtero.Unit>
    {
        public event AcceptCheatHandler OnAcceptCheat = (cheatType, value) => { };
        public event ClosePopupHandler OnClosePopup = () => { };

        public delegate void AcceptCheatHandler(BonusCheat cheatType, string cheatValue);
        public delegate void ClosePopupHandler();

        /// <summary>
        /// Stays at the default BonusCheat value until Win or Lose is clicked. It is not reset
        /// after a submit.
        /// </summary>
        private BonusCheat _cheatType;

        public ButtonNode _btn_submit;
        public ButtonNode _btn_win;
        public ButtonNode _btn_lose;
        public ButtonNode _cheatClearBtn;
        public TtfTextEditNode _cheatTxt;
        public ButtonNode _closeBtn;

        public BonusCheatPopup(ContainerNode node, IHierarchicContentManager contentManager) 
            : base(node, contentManager)
        {
            // The button fields must already be set at this point; InitializeComponents is what
            // fills them.
            _cheatClearBtn.Clicked += OnClearTextboxClicked;
            _btn_win.Clicked += WinClicked;
            _btn_lose.Clicked += LoseClicked;
            _btn_submit.Clicked += OnAcceptButtonClicked;
            _closeBtn.Clicked += CloseClicked;
        }

        private void CloseClicked()
        {
            // The popup is closed before OnClosePopup is raised, so listeners see it already
            // closed.
            DoClose(Evtero.Unit.Nothing);
            OnClosePopup();
        }

        void OnAcceptButtonClicked()
        {
            // An empty text box is passed on as null rather than "", so listeners can tell "no
            // value" apart from text that was typed.
            string value = _cheatTxt.TextLineRenderer.Text == string.Empty ? null : _cheatTxt.TextLineRenderer.Text;

            OnAcceptCheat(_cheatType, value);
        }

        private void LoseClicked()
        {
            _cheatType = BonusCheat.PredefinedLose;
        }

        private void WinClicked()
        {
            _cheatType = BonusCheat.PredefinedWin;
        }

        void OnClearTextboxClicked()
        {
            _cheatTxt.TextLineRenderer.Text = string.Empty;
        }

        /// <summary>
        /// Each *_Up method sends an "up" ParamEvent to the matching button's state machine.
        /// </summary>
        public void Btn_submit_Up()
        {
            _btn_submit.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Btn_win_Up()
        {
            _btn_win.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void Btn_lose_Up()
        {
            _btn_lose.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void CheatClearBtn_Up()
        {
            _cheatClearBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(new ParamEvent<string>("up"));
        }

        protected override void InitializeComponents()
        {
            // The IDs must match the node IDs in the scene resource. Note that the close button's
            // ID is "CloseBtn", with a capital C.
            _btn_submit = _sceneObject.FindById<ButtonNode>("btn_submit");
            _btn_win = _sceneObject.FindById<ButtonNode>("btn_win");
            _btn_lose = _sceneObject.FindById<ButtonNode>("btn_lose");
            _cheatClearBtn = _sceneObject.FindById<ButtonNode>("cheatClearBtn");
            _cheatTxt = _sceneObject.FindById<TtfTextEditNode>("cheatTxt");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");

            base.InitializeComponents();
        }
    }
}

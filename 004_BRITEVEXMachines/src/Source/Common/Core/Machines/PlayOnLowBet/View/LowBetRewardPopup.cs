/*
 * Popup view that shows a coin reward for the low-bet feature. It binds its scene nodes by id in
 * InitializeComponents. It wires both the close and collect buttons to close the popup. It formats
 * the reward amount into localized text and exposes the collect button as the start point of a
 * coin animation.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.TextResources;
using Evtero.Ext;

namespace BRITEVEX.Machines.PlayOnLowBet.View
{
    /// <summary>
    /// The scene is loaded from this resource path as a Scene3 object.
    /// </summary>
    [SceneResource("Popups/PlayOnLowBet/scenePlayOnLowBet@.object", ScreenConstructor.Renvatra, SceneVersion.Scene3)]
    public class LowBetRewardPopup : PopupV3<Unit>
    {
        /// <summary>
        /// These public fields are filled in InitializeComponents from the node ids "PlayOnLowBet",
        /// "coinsReward", "btnClose" and "btnCollect".
        /// </summary>
        public ControlNode _playOnLowBet;
        public BitmapTextNode _coinsReward;
        public ButtonNode _btnClose;
        public ButtonNode _btnCollect;

        public LowBetRewardPopup (ContainerNode node, Evtero.Content.IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
            // Collect is wired the same way as close, so pressing either one closes the popup.
            HandleCloseButton(_btnClose);
            HandleCloseButton(_btnCollect);
        }

        public void SetCoins(double coins)
        {
            // The amount is comma-separated first and then placed into the localized
            // PlayOnLowBetReward format string.
            _coinsReward.TextRenderer.Text = string.Format(AppResources.PlayOnLowBetReward, coins.ToCommaSeparatedString());
        }

        public AbstractNode CoinAnimationStartNode { get { return _btnCollect; } }

        /// <summary>
        /// These methods send the named events "noSoundHover", "yesSoundHover" and "up" to the
        /// button's state machine, which switches its visual or sound state.
        /// </summary>
        public void BtnClose_NoSoundHover() { _btnClose.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("noSoundHover")); }
        public void BtnClose_YesSoundHover() { _btnClose.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("yesSoundHover")); }
        public void BtnClose_Up() { _btnClose.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("up")); }
        public void BtnCollect_NoSoundHover() { _btnCollect.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("noSoundHover")); }
        public void BtnCollect_YesSoundHover() { _btnCollect.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("yesSoundHover")); }
        public void BtnCollect_Up() { _btnCollect.StateMachine.SendEvent(new Evtero.Events.ParamEvent<string>("up")); }

        protected override void InitializeComponents()
        {
            // Child lookups are scoped under the PlayOnLowBet control node, so the ids must exist
            // inside it. The base initialization runs only after the fields are set.
            this._playOnLowBet = this._sceneObject.FindById<ControlNode>("PlayOnLowBet");
            this._coinsReward = this._playOnLowBet.FindById<BitmapTextNode>("coinsReward");
            this._btnClose = this._playOnLowBet.FindById<ButtonNode>("btnClose");
            this._btnCollect = this._playOnLowBet.FindById<ButtonNode>("btnCollect");
            base.InitializeComponents();
        }
    }
}

/*
 * Shows one received coin gift in a scrolling list, fills its avatars, name and caption from a
 * UserBonusItemModel, and hands Collect taps back to that model. InitializeComponents looks up
 * every scene node by id before the constructor body runs. SetData binds a model and moves the
 * buttons area into a state by name. The constructor wires the Collect button once, and the
 * handler always acts on the model most recently passed to SetData.
 */
#region

using System.Diagnostics.CodeAnalysis;
using Evtero;
using Evtero.MVC;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.Ext;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;

#endregion

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts {
    [SceneResource("Popups/GiftsFriends/sceneFriendsGiftItem.object", ScreenConstructor.Ios)]
    public class UserBonusListItem : ScrollSceneItem, IDataView<UserBonusItemModel> {
        /// <summary>
        /// Set only by SetData, so the Collect handler reaches whichever model was bound last.
        /// </summary>
        private UserBonusItemModel _userBonus;
        protected SceneObject _buttonsContainer;
        protected SceneObject _lucyAva;
        protected SceneObject _userAva;
        protected SceneObject _promotionAva;
        protected SceneObject _compensationAva;
        protected TTFSceneObject _nameText;
        protected TextSceneObject _giftLabel;
        protected TextSceneObject _collectedTxt;
        protected Button _secondaryBtn;
        protected TextSceneObject _giftedBackTxt;
        protected Button _collectBtn;
        protected Button _lusyCollectBtn;
        protected Button _giftBackBtn;
        protected Button _collectAndGiftBackBtn;
        protected SceneObject _defaultIcon;
        protected TextSceneObject _secondaryBtnBtnName;
        protected TextSceneObject _collectBtnBtnName;
        protected TextSceneObject _lusyCollectBtnBtnName;
        protected TextSceneObject _giftBackBtnBtnName;
        protected TextSceneObject _collectAndGiftBackBtnBtnName;

        /// <summary>
        /// The body uses _collectBtnBtnName and _collectBtn, which only InitializeComponents
        /// assigns, so those lookups must be done by the time base(rootSceneObject) returns.
        /// </summary>
        public UserBonusListItem(SceneObject rootSceneObject) : base(rootSceneObject) {
            _collectBtnBtnName.Text = "COLLECT";
            _collectBtn.Clicked += CollectButtonClicked;
        }

        private void CollectButtonClicked() {
            _userBonus.FireProcess();
        }

        /// <summary>
        /// Both user and Lucy avatars are hidden on every call, while the compensation and
        /// promotion avatars follow their flags independently, so both may show together. The
        /// caption is rebuilt from CoinsAmount each time.
        /// </summary>
        public void SetData(UserBonusItemModel model, int tag) {
            _userBonus = model;
            _userAva.Visible = _lucyAva.Visible = false;
            _compensationAva.Visible = model.IsCompensation;
            _promotionAva.Visible = model.IsPromotional;
            // A collected gift posts ShowCollectedText and any other posts ShowCollectButton, so
            // each bind resets the buttons area whatever state a previous model left it in.
            if (model.IsCollected) {
                ButtonsContainer_ShowCollectedText();
            }
            else {
                ButtonsContainer_ShowCollectButton();
            }
            _giftLabel.Text = $"Sent you {model.CoinsAmount.ToCommaSeparatedString()} Coins";
            // Any model that is not promotional, compensation or not, is labelled "Customer
            // Support".
            _nameText.Text = model.IsPromotional ? "Renvatra Team" : "Customer Support";
        }

        /// <summary>
        /// Each ButtonsContainer_ method posts one named event to the buttons area's state machine.
        /// The string must match a state event in the scene resource, and SetData itself uses only
        /// two of these events.
        /// </summary>
        public void ButtonsContainer_ShowGiftBack() {
            _buttonsContainer.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("ShowGiftBack")));
        }
        public void ButtonsContainer_ShowGiftBackAndCollectedText() {
            _buttonsContainer.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("ShowGiftBackAndCollectedText")));
        }
        public void ButtonsContainer_ShowCollectAndGiftButtons() {
            _buttonsContainer.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("ShowCollectAndGiftButtons")));
        }
        public void ButtonsContainer_ShowGiftBackAndCollect() {
            _buttonsContainer.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("ShowGiftBackAndCollect")));
        }
        public void ButtonsContainer_ShowCollectedText() {
            _buttonsContainer.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("ShowCollectedText")));
        }
        public void ButtonsContainer_ShowCollectButton() {
            _buttonsContainer.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("ShowCollectButton")));
        }
        public void ButtonsContainer_ShowLucyGifts() {
            _buttonsContainer.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("ShowLucyGifts")));
        }
        /// <summary>
        /// These two act on the default icon found inside the user avatar. SetData hides that
        /// avatar, so their effect shows only after something makes it visible again.
        /// </summary>
        public void DefaultIcon_ShowWomanIcon() {
            _defaultIcon.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("ShowWomanIcon")));
        }
        public void DefaultIcon_ShowManIcon() {
            _defaultIcon.StateMachine.PostEvent(new Evtero.Events.ParamEvent<FastString>(FastString.Make("ShowManIcon")));
        }
        /// <summary>
        /// Lookups run in dependency order. _buttonsContainer and _userAva are found first because
        /// later nodes are searched inside them, and each button is found before its label.
        /// </summary>
        protected override void InitializeComponents() {
            this._buttonsContainer = _sceneObject.FindById<Evtero.Scene.SceneObject>(Evtero.FastString.Make("ButtonsContainer"));
            this._lucyAva = _sceneObject.FindById<Evtero.Scene.SceneObject>(Evtero.FastString.Make("LucyAva"));
            this._userAva = _sceneObject.FindById<Evtero.Scene.SceneObject>(Evtero.FastString.Make("UserAva"));
            this._promotionAva = _sceneObject.FindById<Evtero.Scene.SceneObject>(Evtero.FastString.Make("PromotionAva"));
            this._compensationAva = _sceneObject.FindById<Evtero.Scene.SceneObject>(Evtero.FastString.Make("CompensationAva"));
            // The name, caption, collected text and buttons are searched under the buttons
            // container, not the item root.
            this._nameText = _buttonsContainer.FindById<Evtero.Scene.TTFSceneObject>(Evtero.FastString.Make("NameText"));
            this._giftLabel = _buttonsContainer.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("GiftLabel"));
            this._collectedTxt = _buttonsContainer.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("CollectedTxt"));
            this._secondaryBtn = _buttonsContainer.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("SecondaryBtn"));
            this._giftedBackTxt = _buttonsContainer.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("GiftedBackTxt"));
            this._collectBtn = _buttonsContainer.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("CollectBtn"));
            this._lusyCollectBtn = _buttonsContainer.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("LusyCollectBtn"));
            this._giftBackBtn = _buttonsContainer.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("GiftBackBtn"));
            this._collectAndGiftBackBtn = _buttonsContainer.FindById<Evtero.SceneV2.Widgets.Button>(Evtero.FastString.Make("CollectAndGiftBackBtn"));
            this._defaultIcon = _userAva.FindById<Evtero.Scene.SceneObject>(Evtero.FastString.Make("DefaultIcon"));
            // Every button's label has the same id "BtnName", so each label is searched inside its
            // own button to get the right node.
            this._secondaryBtnBtnName = _secondaryBtn.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("BtnName"));
            this._collectBtnBtnName = _collectBtn.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("BtnName"));
            this._lusyCollectBtnBtnName = _lusyCollectBtn.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("BtnName"));
            this._giftBackBtnBtnName = _giftBackBtn.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("BtnName"));
            this._collectAndGiftBackBtnBtnName = _collectAndGiftBackBtn.FindById<Evtero.Scene.TextSceneObject>(Evtero.FastString.Make("BtnName"));
            // The base initialization runs only after all fields above are assigned.
            base.InitializeComponents();
        }
    }
}

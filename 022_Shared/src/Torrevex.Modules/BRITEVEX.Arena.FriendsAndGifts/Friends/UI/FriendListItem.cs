/*
 * Renders one row of the friends list and turns the row's gift button clicks into calls on that
 * row's model. The base scene item resolves the child widgets through InitializeComponents. The
 * constructor then attaches a masked, glowing web image under the avatar holder and subscribes to
 * the two gift buttons. SetData fills the texts and picks visual states from the model, and both
 * click handlers forward to the model SetData stored last. A placeholder icon stays visible until
 * the avatar image reports a successful load.
 */
using BRITEVEX.Shared.Resources;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Utils;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.MVC;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Friends
{
    [SceneResource(@"Popups/GiftsFriends/scene.Friends.Item.object", ScreenConstructor.RealLayout)]
    public class FriendsListItem : ScrollSceneItem, IDataView<FriendListItemModel>
    {
        /// <summary>
        /// Avatar image control created once per row and kept for its lifetime; SetData only swaps
        /// its Url.
        /// </summary>
        private readonly WebImageSceneObject _webImageControl;
        /// <summary>
        /// Model from the most recent SetData call; the free coins and free spins handlers call
        /// back into it.
        /// </summary>
        private FriendListItemModel _model;
        #region Components

        protected SceneObject _userAva;
        protected SceneObject _textWidthHelper;
        protected TTFSceneObject _nameText;
        protected TextSceneObject _levelText;
        protected TextSceneObject _balancelText;
        protected TextSceneObject _numberText;
        protected SceneObject _buttonsContainer;
        protected SceneObject _selectionBg;
        protected SceneObject _defaultIcon;
        protected TextSceneObject _sendText;
        protected TextSceneObject _freeGiftSendText;
        protected Button _freeCoinsBtn;
        protected Button _freeSpinsBtn;
        protected TextSceneObject _freeCoinsBtnBtnName;
        protected TextSceneObject _freeSpinsBtnBtnName;

        #endregion

        /// <summary>
        /// The constructor body reads _userAva and both buttons, so these fields must already be
        /// resolved by InitializeComponents before it runs.
        /// </summary>
        public FriendsListItem(SceneObject sceneObject, WebImageLoader webImageLoader)
            : base(sceneObject)
        {
            var effect = MvcUtils.CreateMaskAndGlowEffect(sceneObject.ContentManager, sceneObject.Game);

            // The effect gives the avatar its mask and glow. The image becomes a child of the
            // avatar holder, the same node whose size SetData uses when it asks for the avatar
            // URL.
            _webImageControl = new WebImageSceneObject(sceneObject.Game, webImageLoader, true) { Effect = effect };
            _webImageControl.Loaded += WebImageControlOnLoaded;
            _userAva.AddChild(_webImageControl);
            _freeCoinsBtn.Clicked += OnFreeCoinsClicked;
            _freeSpinsBtn.Clicked += OnFreeSpinsClicked;
        }

        /// <summary>
        /// Hides the placeholder icon only when the image loaded; after a failed load the
        /// placeholder stays shown.
        /// </summary>
        private void WebImageControlOnLoaded(bool isSuccess)
        {
            _defaultIcon.Hidden = isSuccess;
        }

        private void OnFreeSpinsClicked()
        {
            _model.FireSendFreeSpins();
        }

        private void OnFreeCoinsClicked()
        {
            _model.FireSendFreeCoins();
        }

        /// <summary>
        /// Shows the placeholder first, so a reused row does not keep the previous friend's look
        /// while the new avatar loads; a successful load hides it again.
        /// </summary>
        public void SetData(FriendListItemModel model, int tag)
        {
            _defaultIcon.Hidden = false;
            if(model.IsMe) SelectionBg_ShowElement();
                else SelectionBg_HideElement();

            // Button container state: the player's own row hides everything. SentGiftEarlier,
            // SentCoins and SentSpins show only the background, CanSendGift shows both buttons,
            // and any other status hides everything. For example, a friend whose status is
            // SentCoins gets ShowBackgroundOnly.
            if (model.IsMe)
                ButtonsContainer_HideAll();
            else if (model.GiftStatus == FriendListItemModel.GiftState.SentGiftEarlier)
                ButtonsContainer_ShowBackgroundOnly();
            else if (model.GiftStatus == FriendListItemModel.GiftState.CanSendGift)
                ButtonsContainer_ShowAll();
            else if (model.GiftStatus != FriendListItemModel.GiftState.SentGiftEarlier)
                if (model.GiftStatus == FriendListItemModel.GiftState.SentCoins ||
                    model.GiftStatus == FriendListItemModel.GiftState.SentSpins) ButtonsContainer_ShowBackgroundOnly();
                    else ButtonsContainer_HideAll();

            _model = model;
            _balancelText.Text = model.Balance.ToShortcutK(7);
            // The avatar URL is requested for the holder's model size.
            _webImageControl.Url = model.GetAvatarUri(_userAva.Model.Size);
            _nameText.SetTrimmedText(model.FirstName);
            _levelText.Text = string.Format(AppResources.Popups_Gift_scene_Friends_Leader_Item__levelText_Level, model.Level);
            // Rank label, for example "3." when Place is 3.
            _numberText.Text = model.Place + ".";
        }

        public void DefaultIcon_ShowWomanIcon()
        {
            _defaultIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWomanIcon"));
        }
        public void DefaultIcon_ShowManIcon()
        {
            _defaultIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowManIcon"));
        }
        public void ButtonsContainer_ShowBackgroundOnly()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowBackgroundOnly"));
        }
        public void ButtonsContainer_HideAll()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("HideAll"));
        }
        public void ButtonsContainer_ShowAll()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowAll"));
        }
        public void SelectionBg_ShowElement()
        {
            _selectionBg.StateMachine.PostEvent(new ParamEvent<FastString>("ShowElement"));
        }
        public void SelectionBg_HideElement()
        {
            _selectionBg.StateMachine.PostEvent(new ParamEvent<FastString>("HideElement"));
        }

        /// <summary>
        /// Resolves widgets by id. DefaultIcon is looked up inside UserAva, and the send texts and
        /// both buttons inside ButtonsContainer. Each BtnName is looked up inside its own button,
        /// so two children that share the id BtnName still map to different fields. The base
        /// implementation runs after all lookups.
        /// </summary>
        protected override void InitializeComponents()
        {
            _userAva = _sceneObject.FindById<SceneObject>(FastString.Make("UserAva"));
            _textWidthHelper = _sceneObject.FindById<SceneObject>(FastString.Make("TextWidthHelper"));
            _nameText = _sceneObject.FindById<TTFSceneObject>(FastString.Make("NameText"));
            _levelText = _sceneObject.FindById<TextSceneObject>(FastString.Make("LevelText"));
            _balancelText = _sceneObject.FindById<TextSceneObject>(FastString.Make("BalancelText"));
            _numberText = _sceneObject.FindById<TextSceneObject>(FastString.Make("NumberText"));
            _buttonsContainer = _sceneObject.FindById<SceneObject>(FastString.Make("ButtonsContainer"));
            _selectionBg = _sceneObject.FindById<SceneObject>(FastString.Make("SelectionBg"));
            _defaultIcon = _userAva.FindById<SceneObject>(FastString.Make("DefaultIcon"));
            _sendText = _buttonsContainer.FindById<TextSceneObject>(FastString.Make("SendText"));
            _freeGiftSendText = _buttonsContainer.FindById<TextSceneObject>(FastString.Make("FreeGiftSendText"));
            _freeCoinsBtn = _buttonsContainer.FindById<Button>(FastString.Make("FreeCoinsBtn"));
            _freeSpinsBtn = _buttonsContainer.FindById<Button>(FastString.Make("FreeSpinsBtn"));
            _freeCoinsBtnBtnName = _freeCoinsBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _freeSpinsBtnBtnName = _freeSpinsBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            base.InitializeComponents();
        }
    }
}

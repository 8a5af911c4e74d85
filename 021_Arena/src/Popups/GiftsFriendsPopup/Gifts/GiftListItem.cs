/*
 * Shows one row of the gifts list, holding either a gift from a friend or a gift from Lucy, by
 * toggling avatar slots and posting named events to the buttons container's state machine.
 * InitializeComponents looks up the child scene objects that the constructor and both SetData
 * overloads then use. Each SetData overload records which model the row currently holds, and the
 * click handlers forward to that model's FireProcess. The shared collect buttons check for a Lucy
 * model first. The friend avatar loads from a URL, and a default icon shows until that load
 * succeeds.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
    [SceneResource("Popups/GiftsFriends/sceneFriendsGiftItem.object")]
    public class GiftListItem : ScrollSceneItem, IDataView<GiftListItemModel>, IDataView<LucyGiftModel>
    {
        /// <summary>
        /// Avatar image loaded from a URL; it is created once in the constructor and gets a new Url
        /// each time a friend gift is shown.
        /// </summary>
        private readonly WebImageSceneObject _webImageControl;
        private GiftListItemModel _giftModel;
        /// <summary>
        /// Non-null only while the row holds a Lucy gift; CollectButtonClicked uses it to choose
        /// which model receives the click.
        /// </summary>
        private LucyGiftModel _lucyGift;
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

        public GiftListItem(SceneObject rootSceneObject, WebImageLoader webImageLoader) : base(rootSceneObject)
        {
            // The constructor body relies on _userAva, the buttons and their labels, which only
            // InitializeComponents assigns. The image gets the mask and glow effect before it is
            // added to the avatar slot.
            var maskAndGlowEffect = MvcUtils.CreateMaskAndGlowEffect(rootSceneObject.ContentManager, rootSceneObject.Game);
            _webImageControl = new WebImageSceneObject(rootSceneObject.Game, webImageLoader, true) {Effect = maskAndGlowEffect};
            _webImageControl.Loaded += WebImageControlOnLoaded;

            // Placed inside the user avatar slot, the same parent that holds the default icon,
            // which WebImageControlOnLoaded hides or shows.
            _userAva.AddChild(_webImageControl);

            _collectAndGiftBackBtnBtnName.Text = AppResources.Popups_btnName_Collect;
            _secondaryBtnBtnName.Text = AppResources.Popups_Gift_sceneFriendsGiftItem_giftBackBtnBtnName_GiftBack;
            _collectBtnBtnName.Text = AppResources.Popups_btnName_Collect;
            _lusyCollectBtnBtnName.Text = AppResources.Popups_btnName_Collect;

            // Both gift-back buttons share one handler, and both collect buttons share another, so
            // any layout that shows either button of a pair behaves the same.
            _giftBackBtn.Clicked += GiftBackButtonClicked;
            _secondaryBtn.Clicked += GiftBackButtonClicked;

            _collectBtn.Clicked += CollectButtonClicked;
            _collectAndGiftBackBtn.Clicked += CollectButtonClicked;

            _lusyCollectBtn.Clicked += LucyCollectBtnOnClicked;
        }

        private void WebImageControlOnLoaded(bool isSuccess)
        {
            // A successful load hides the placeholder icon, and a failed load shows it again.
            _defaultIcon.Hidden = isSuccess;
        }

        private void LucyCollectBtnOnClicked()
        {
            _lucyGift.FireProcess();
        }

        private void GiftBackButtonClicked()
        {
            _giftModel.FireProcess(GiftButtonRole.GiftBack);
        }

        private void CollectButtonClicked()
        {
            // The plain collect button appears for both Lucy gifts and friend gifts, so a Lucy
            // model, when set, takes the click. The friend-gift SetData clears it, so a row reused
            // for a friend gift goes to _giftModel.
            if (_lucyGift != null)
            {
                _lucyGift.FireProcess();
                return;
            }

            _giftModel.FireProcess(GiftButtonRole.Collect);
        }

        public void SetData(GiftListItemModel model, int tag)
        {
            // Lucy state is cleared first because this row may have shown a Lucy gift before. The
            // default icon stays visible until the new avatar loads.
            _lucyGift = null;
            _defaultIcon.Hidden = false;
            _compensationAva.Visible = _promotionAva.Visible = _lucyAva.Visible = false;
            _userAva.Visible = true;
            _giftModel = model;

            // Layout follows collect and send state. Available and sendable shows collect and
            // gift. Available and sent today or now shows gift back, and any other available case
            // shows collect. Collected with a failed or sendable send shows gift back with the
            // collected text. Any other collected case shows gift back and collect.
            if (_giftModel.CollectedState == FriendGiftCollectState.Available)
            {
                if (_giftModel.SendState == FriendGiftSendState.Available)
                {
                    ButtonsContainer_ShowCollectAndGiftButtons();
                }
                else if (_giftModel.SendState == FriendGiftSendState.SentToday ||
                         _giftModel.SendState == FriendGiftSendState.SentNow)
                {
                    ButtonsContainer_ShowGiftBack();
                }
                else
                {
                    ButtonsContainer_ShowCollectButton();
                }
            }
            else if (_giftModel.CollectedState == FriendGiftCollectState.Collected)
            {
                if (_giftModel.SendState == FriendGiftSendState.SendingFailed ||
                    _giftModel.SendState == FriendGiftSendState.Available)
                {
                    ButtonsContainer_ShowGiftBackAndCollectedText();
                }
                else
                {
                    ButtonsContainer_ShowGiftBackAndCollect();
                }
            }
            else
            {
                // Any other collect state throws before the name, label and avatar are updated.
                throw new NotSupportedException();
            }

            _nameText.SetTrimmedText(model.SenderName);

            // Coupon types not listed here leave the label with whatever text it had before. For
            // FreeSpins10, the count 10 is placed into the free-spins format string.
            switch (model.CouponType)
            {
                    case BRITEVEX.Shared.API.Model.Gifts.CouponType.Coins:
                    _giftLabel.Text = string.Format(AppResources.Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouCoins, model.CoinsAmount.ToCommaSeparatedString());
                    break;

                    case BRITEVEX.Shared.API.Model.Gifts.CouponType.FreeSpins5:
                    _giftLabel.Text = string.Format(AppResources.Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouFreeSpins, 5);
                    break;

                    case BRITEVEX.Shared.API.Model.Gifts.CouponType.FreeSpins10:
                    _giftLabel.Text = string.Format(AppResources.Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouFreeSpins, 10);
                    break;
            }

            // Requests the avatar at the size of its slot; the Loaded event then decides whether
            // the default icon stays.
            _webImageControl.Url = model.GetAvatarUri(_userAva.Model.Size);
        }

        public void SetData(LucyGiftModel model, int tag)
        {
            // From here the Lucy model takes precedence in CollectButtonClicked, while _giftModel
            // keeps its earlier value.
            _lucyGift = model;

            // Collected is checked before special, so a collected special gift shows only the
            // collected text.
            if (model.IsCollected)
            {
                ButtonsContainer_ShowCollectedText();
            }
            else if (model.IsSpecial)
            {
                ButtonsContainer_ShowLucyGifts();
            }
            else
            {
                ButtonsContainer_ShowCollectButton();
            }

            // Only the Lucy avatar is shown. Unlike the friend overload, this one does not change
            // the web image URL or the default icon.
            _lucyAva.Visible = true;
            _compensationAva.Visible = _promotionAva.Visible = _userAva.Visible = false;
            _giftLabel.Text = string.Format(AppResources.Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouCoins, model.AmountInCoins.ToCommaSeparatedString());
            _nameText.Text = AppResources.Popups_Gift_sceneFriendsGiftItem_nameText_Lucy;
        }

        /// <summary>
        /// Each ButtonsContainer_ method posts a named event to the container's state machine,
        /// which switches the visible buttons and texts. The names are plain strings, so renaming a
        /// state in the scene means changing them here.
        /// </summary>
        public void ButtonsContainer_ShowGiftBack()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGiftBack"));
        }

        public void ButtonsContainer_ShowGiftBackAndCollectedText()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGiftBackAndCollectedText"));
        }

        public void ButtonsContainer_ShowCollectAndGiftButtons()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowCollectAndGiftButtons"));
        }

        public void ButtonsContainer_ShowGiftBackAndCollect()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowGiftBackAndCollect"));
        }

        public void ButtonsContainer_ShowCollectedText()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowCollectedText"));
        }

        public void ButtonsContainer_ShowCollectButton()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowCollectButton"));
        }

        public void ButtonsContainer_ShowLucyGifts()
        {
            _buttonsContainer.StateMachine.PostEvent(new ParamEvent<FastString>("ShowLucyGifts"));
        }

        /// <summary>
        /// Switches the placeholder icon between two looks through its own state machine; neither
        /// SetData overload calls this.
        /// </summary>
        public void DefaultIcon_ShowWomanIcon()
        {
            _defaultIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowWomanIcon"));
        }

        public void DefaultIcon_ShowManIcon()
        {
            _defaultIcon.StateMachine.PostEvent(new ParamEvent<FastString>("ShowManIcon"));
        }

        protected override void InitializeComponents()
        {
            // The buttons container is found first because the name text, labels and buttons are
            // looked up inside it. Each BtnName is looked up inside its button, so the buttons
            // must be found before their labels.
            _buttonsContainer = _sceneObject.FindById<SceneObject>(FastString.Make("ButtonsContainer"));
            _lucyAva = _sceneObject.FindById<SceneObject>(FastString.Make("LucyAva"));
            _userAva = _sceneObject.FindById<SceneObject>(FastString.Make("UserAva"));
            _promotionAva = _sceneObject.FindById<SceneObject>(FastString.Make("PromotionAva"));
            _compensationAva = _sceneObject.FindById<SceneObject>(FastString.Make("CompensationAva"));
            _nameText = _buttonsContainer.FindById<TTFSceneObject>(FastString.Make("NameText"));
            _giftLabel = _buttonsContainer.FindById<TextSceneObject>(FastString.Make("GiftLabel"));
            _collectedTxt = _buttonsContainer.FindById<TextSceneObject>(FastString.Make("CollectedTxt"));
            _secondaryBtn = _buttonsContainer.FindById<Button>(FastString.Make("SecondaryBtn"));
            _giftedBackTxt = _buttonsContainer.FindById<TextSceneObject>(FastString.Make("GiftedBackTxt"));
            _collectBtn = _buttonsContainer.FindById<Button>(FastString.Make("CollectBtn"));
            _lusyCollectBtn = _buttonsContainer.FindById<Button>(FastString.Make("LusyCollectBtn"));
            _giftBackBtn = _buttonsContainer.FindById<Button>(FastString.Make("GiftBackBtn"));
            _collectAndGiftBackBtn = _buttonsContainer.FindById<Button>(FastString.Make("CollectAndGiftBackBtn"));
            // The placeholder is found inside the user avatar, not inside the buttons container.
            _defaultIcon = _userAva.FindById<SceneObject>(FastString.Make("DefaultIcon"));
            _secondaryBtnBtnName = _secondaryBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _collectBtnBtnName = _collectBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _lusyCollectBtnBtnName = _lusyCollectBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _giftBackBtnBtnName = _giftBackBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));
            _collectAndGiftBackBtnBtnName = _collectAndGiftBackBtn.FindById<TextSceneObject>(FastString.Make("BtnName"));

            base.InitializeComponents();
        }
    }
}

/*
 * Shows one row of a scrolling gift list: a card picture chosen by coupon kind, a message with a
 * coin amount, and either a collect button or a "collected" label. InitializeComponents looks up
 * the scene nodes by id. The constructor then sets the button caption, hooks the click handler and
 * builds a table that maps each coupon kind Id to a method showing its card. SetData stores the
 * model, fills the text, picks the button state and runs the table entry for the model's coupon
 * kind. Every visual change is made by posting a named event to a node's state machine, and a
 * click passes a Collect request to the stored model.
 */
using ContentSystem.Scenes;
using Evtero.Ext;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using SYDENOR.Common.UI.ModelView.View;
using SYDENOR.Common.UI.MultilingualTextResource;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Gifts.Model.ListItems;
using System;
using System.Collections.Generic;
using Evtero.MVC;
using Evtero.Scene.V3;
using Evtero.Renderers;
using Evtero.Content;
using SYDENOR.Common.UI.MultilineTextFormatter;

namespace BRITEVEX.Shared.Gifts.View.ListItems
{
    using TextResources = BRITEVEX.TextResources;
    [SceneResource("Popups/GiftsFriends/SceneCardsGiftItem.object", ScreenConstructor.SharedCM, SceneVersion.V2)]
    public class GiftAfterPurchaseListItem: ScrollItemNode, IDataView<GiftAfterPurchaseItemModel>
    {
        /// <summary>
        /// Holds the model from the latest SetData call. It stays null until the first call, and
        /// the click handler checks for that.
        /// </summary>
        private GiftAfterPurchaseItemModel _giftAfterPurchase;

        /// <summary>
        /// Maps a coupon kind Id to the method that posts that kind's card event. It is filled once
        /// in the constructor and only read in SetData.
        /// </summary>
        Dictionary<int, Action> _giftCardsActions;

        /// <summary>
        /// These scene node references are all assigned in InitializeComponents; all of them except
        /// the card container are found inside the buttons container or the button.
        /// </summary>
        public ControlNode _cardContainer;
        public ControlNode _buttonsContainer;
        public MultilineBitmapTextNode _giftCardText;
        public ButtonNode _collectGiftCardBtn;
        public BitmapTextNode _giftCardCollectedTxt;

        public BitmapTextNode _btnName;

        public GiftAfterPurchaseListItem(AbstractNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
            // The constructor body uses _btnName and _collectGiftCardBtn, which are assigned only
            // in InitializeComponents, so that method must already have run when this body starts.
            _btnName.TextLineRenderer.Text = TextResources.AppResources.CollectGiftCard;

            // The handler is attached once per instance and reads whatever model SetData stored
            // last, so a reused row acts on its current model.
            _collectGiftCardBtn.Clicked += GiftCardBtnClicked;

            InitializeGiftCardsActions();
        }


        /// <summary>
        /// A click before the first SetData is ignored. The handler does not change the button's
        /// look itself; in this class the button state changes only in SetData.
        /// </summary>
        private void GiftCardBtnClicked()
        {
            if (_giftAfterPurchase!=null)
            {
                _giftAfterPurchase.FireProcess(GiftButtonRole.Collect);
            }
        }


        void InitializeGiftCardsActions()
        {
            // Thirty entries follow, so the capacity of 32 holds them all without resizing. The
            // indexer is used rather than Add, so if two kinds share an Id the later line replaces
            // the earlier one instead of throwing.
            _giftCardsActions = new Dictionary<int, Action>(32);
            _giftCardsActions[CouponKind.GiftAfterPurchaseOption1.Id] = CardContainer_ShowBlue;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOption2.Id] = CardContainer_ShowPink;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOption3.Id] = CardContainer_ShowOrange;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOption4.Id] = CardContainer_ShowDarkBlue;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOption5.Id] = CardContainer_ShowPurple;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOption6.Id] = CardContainer_ShowBrown;

            //seasonal
            _giftCardsActions[CouponKind.GiftAfterPurchaseOptionEgg.Id] = CardContainer_ShowEgg;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOptionBells.Id] = CardContainer_ShowBells;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOptionHappyNewYear.Id] = CardContainer_ShowHappyNewYear;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOptionHat.Id] = CardContainer_ShowHat;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOptionHeart.Id] = CardContainer_ShowHeart;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOptionLeaf.Id] = CardContainer_ShowLeaves;
            // ShowGirl is also the fallback in SetData, so an unmapped coupon kind looks the same
            // as this one.
            _giftCardsActions[CouponKind.GiftAfterPurchaseOptionLucy.Id] = CardContainer_ShowGirl;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOptionPumpkin.Id] = CardContainer_ShowPumpkin;
            _giftCardsActions[CouponKind.GiftAfterPurchaseOptionTurkey.Id] = CardContainer_ShowTurkey;

            //breast cancer
            _giftCardsActions[CouponKind.BreastCancerAwarenessType1.Id] = CardContainer_ShowBreastCancerBlue;
            // The card methods differ only in the event name they post. Adding a coupon kind means
            // adding a method and an entry here, with an event name that the card container's
            // state machine accepts.
            _giftCardsActions[CouponKind.BreastCancerAwarenessType2.Id] = CardContainer_ShowBreastCancerDarkBlue;
            _giftCardsActions[CouponKind.BreastCancerAwarenessType3.Id] = CardContainer_ShowBreastCancerDarkPink;
            _giftCardsActions[CouponKind.BreastCancerAwarenessType4.Id] = CardContainer_ShowBreastCancerMagenta;
            _giftCardsActions[CouponKind.BreastCancerAwarenessType5.Id] = CardContainer_ShowBreastCancerPink;
            _giftCardsActions[CouponKind.BreastCancerAwarenessType6.Id] = CardContainer_ShowBreastCancerPurple;
            //piggy bank
            _giftCardsActions[CouponKind.PiggyBirthdayType1.Id] = CardContainer_ShowPiggyBirthdayBlue;
            _giftCardsActions[CouponKind.PiggyBirthdayType2.Id] = CardContainer_ShowPiggyBirthdayGreen;
            _giftCardsActions[CouponKind.PiggyBirthdayType3.Id] = CardContainer_ShowPiggyBirthdayMagenta;
            _giftCardsActions[CouponKind.PiggyBirthdayType4.Id] = CardContainer_ShowPiggyBirthdayOrange;
            _giftCardsActions[CouponKind.PiggyBirthdayType5.Id] = CardContainer_ShowPiggyBirthdayPink;
            _giftCardsActions[CouponKind.PiggyBirthdayType6.Id] = CardContainer_ShowPiggyBirthdayYellow;
            //gift cards
            _giftCardsActions[CouponKind.GifrCardType7.Id] = CardContainer_ShowGiftCardClass7;
            _giftCardsActions[CouponKind.GifrCardType8.Id] = CardContainer_ShowGiftCardClass8;
            _giftCardsActions[CouponKind.GifrCardMGAP.Id] = CardContainer_ShowGiftCardMGAP;
    }


        /// <summary>
        /// This may be called again on the same row. Each call replaces the stored model and posts
        /// a new text, a new button state and a new card event.
        /// </summary>
        public void SetData(GiftAfterPurchaseItemModel model, int tag)
        {
            _giftAfterPurchase = model;
            // The coin amount is formatted with ToCommaSeparatedString and put into the localized
            // FriendsPurchaseGiftCard format string as argument {0}.
            _giftCardText.TextBlockRenderer.Text = String.Format(TextResources.AppResources.FriendsPurchaseGiftCard,
                model.CoinsAmount.ToCommaSeparatedString());

            //buttons
            if (model.CollectedState == FriendGiftCollectState.Collected)
            {
                // Only the Collected state shows the label; any other state value shows the
                // collect button.
                ButtonsContainer_ShowCollectedTxt();
            }
            else
            {
                ButtonsContainer_ShowCollectBtn();
            }


            Action cashCardAction;
                // The lookup uses the Id of model.CouponType. For example, if the Id equals
                // PiggyBirthdayType3's Id, the stored method posts "ShowPiggyBirthdayMagenta".
                if (_giftCardsActions.TryGetValue(model.CouponType.Id, out cashCardAction))
                {
                    cashCardAction();
                }
                else
                {
                    // Any Id that is not in the table gets the girl card, so every call to SetData
                    // posts some card event.
                    CardContainer_ShowGirl();
                }

            }


        //
        //cards
        //
        public void CardContainer_ShowBlue()
        {
            // Each event name is a plain string, so the compiler does not check it against the
            // states in the scene. A typo fails only when the code runs.
            _cardContainer.PostStateMachineEvent("ShowBlue");
        }
        public void CardContainer_ShowPink()
        {
            _cardContainer.PostStateMachineEvent("ShowPink");
        }
        public void CardContainer_ShowOrange()
        {
            _cardContainer.PostStateMachineEvent("ShowOrange");
        }
        public void CardContainer_ShowDarkBlue()
        {
            _cardContainer.PostStateMachineEvent("ShowDarkBlue");
        }
        public void CardContainer_ShowPurple()
        {
            _cardContainer.PostStateMachineEvent("ShowPurple");
        }
        public void CardContainer_ShowBrown()
        {
            _cardContainer.PostStateMachineEvent("ShowBrown");
        }
        public void CardContainer_ShowBells()
        {
            _cardContainer.PostStateMachineEvent("ShowBells");
        }
        public void CardContainer_ShowEgg()
        {
            _cardContainer.PostStateMachineEvent("ShowEgg");
        }
        public void CardContainer_ShowGirl()
        {
            _cardContainer.PostStateMachineEvent("ShowGirl");
        }
        public void CardContainer_ShowTurkey()
        {
            _cardContainer.PostStateMachineEvent("ShowTurkey");
        }
        public void CardContainer_ShowHappyNewYear()
        {
            _cardContainer.PostStateMachineEvent("ShowHappyNewYear");
        }
        public void CardContainer_ShowHat()
        {
            _cardContainer.PostStateMachineEvent("ShowHat");
        }
        public void CardContainer_ShowHeart()
        {
            _cardContainer.PostStateMachineEvent("ShowHeart");
        }
        public void CardContainer_ShowLeaves()
        {
            _cardContainer.PostStateMachineEvent("ShowLeaves");
        }
        public void CardContainer_ShowPumpkin()
        {
            _cardContainer.PostStateMachineEvent("ShowPumpkin");
        }
        //
        //breast cancer
        //
        public void CardContainer_ShowBreastCancerBlue()
        {
            _cardContainer.PostStateMachineEvent("ShowBreastCancerBlue");
        }
        public void CardContainer_ShowBreastCancerDarkBlue()
        {
            _cardContainer.PostStateMachineEvent("ShowBreastCancerDarkBlue");
        }
        public void CardContainer_ShowBreastCancerDarkPink()
        {
            _cardContainer.PostStateMachineEvent("ShowBreastCancerDarkPink");
        }
        public void CardContainer_ShowBreastCancerMagenta()
        {
            _cardContainer.PostStateMachineEvent("ShowBreastCancerMagenta");
        }
        public void CardContainer_ShowBreastCancerPink()
        {
            _cardContainer.PostStateMachineEvent("ShowBreastCancerPink");
        }
        public void CardContainer_ShowBreastCancerPurple()
        {
            _cardContainer.PostStateMachineEvent("ShowBreastCancerPurple");
        }
        //
        //gift cards
        //
        public void CardContainer_ShowGiftCardClass7()
        {
            _cardContainer.PostStateMachineEvent("ShowGiftCardClass7");
        }
        public void CardContainer_ShowGiftCardClass8()
        {
            _cardContainer.PostStateMachineEvent("ShowGiftCardClass8");
        }
        public void CardContainer_ShowGiftCardMGAP()
        {
            _cardContainer.PostStateMachineEvent("ShowGiftCardMGAP");
        }
        //
        //piggy bank
        //
        public void CardContainer_ShowPiggyBirthdayBlue()
        {
            _cardContainer.PostStateMachineEvent("ShowPiggyBirthdayBlue");
        }
        public void CardContainer_ShowPiggyBirthdayGreen()
        {
            _cardContainer.PostStateMachineEvent("ShowPiggyBirthdayGreen");
        }
        public void CardContainer_ShowPiggyBirthdayMagenta()
        {
            _cardContainer.PostStateMachineEvent("ShowPiggyBirthdayMagenta");
        }
        public void CardContainer_ShowPiggyBirthdayOrange()
        {
            _cardContainer.PostStateMachineEvent("ShowPiggyBirthdayOrange");
        }
        public void CardContainer_ShowPiggyBirthdayPink()
        {
            _cardContainer.PostStateMachineEvent("ShowPiggyBirthdayPink");
        }
        public void CardContainer_ShowPiggyBirthdayYellow()
        {
            _cardContainer.PostStateMachineEvent("ShowPiggyBirthdayYellow");
        }

        public void CardContainer_ShowExternal()
        {
            _cardContainer.PostStateMachineEvent("ShowExternal");
        }

        /// <summary>
        /// This and ButtonsContainer_ShowCollectedTxt are the two states SetData chooses between
        /// for the buttons area, based on the model's collect state.
        /// </summary>
        public void ButtonsContainer_ShowCollectBtn()
        {
            _buttonsContainer.PostStateMachineEvent("ShowCollectBtn");
        }


        public void ButtonsContainer_ShowCollectedTxt()
        {
            _buttonsContainer.PostStateMachineEvent("ShowCollectedTxt");
        }


        /// <summary>
        /// The button's events go to the button's own state machine. They use lowercase names,
        /// unlike the container events.
        /// </summary>
        public void CollectGiftCardBtn_NoSoundHover()
        {
            _collectGiftCardBtn.PostStateMachineEvent("noSoundHover");
        }


        public void CollectGiftCardBtn_YesSoundHover()
        {
            _collectGiftCardBtn.PostStateMachineEvent("yesSoundHover");
        }


        /// <summary>
        /// "up" is posted to the same state machine as the two hover events.
        /// </summary>
        public void CollectGiftCardBtn_Up()
        {
            _collectGiftCardBtn.PostStateMachineEvent("up");
        }

        /// <summary>
        /// The lookup order matters: the buttons container must be found before the three nodes
        /// inside it, and the button before its caption. The base method is called last, after
        /// every field has been set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _cardContainer = _sceneObject.FindById<ControlNode>("CardContainer");
            _buttonsContainer = _sceneObject.FindById<ControlNode>("ButtonsContainer");
            _giftCardText = _buttonsContainer.FindById<MultilineBitmapTextNode>("GiftCardText");
            _collectGiftCardBtn = _buttonsContainer.FindById<ButtonNode>("CollectGiftCardBtn");
            _giftCardCollectedTxt = _buttonsContainer.FindById<BitmapTextNode>("GiftCardCollectedTxt");
            // The caption is found inside the button, not the container, so this lookup depends on
            // _collectGiftCardBtn having been assigned on the line above.
            _btnName = _collectGiftCardBtn.FindById<BitmapTextNode>("BtnName");
            base.InitializeComponents();
        }

    }
}

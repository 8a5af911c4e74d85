/*
 * Renders one row of a gifts list from a UserBonusItemModel, choosing avatar icons, titles, reward
 * text and a button layout by the bonus type. The constructor wires the collect buttons and the
 * web-loaded avatar, then builds a map from BonusTypeId to a private setter. SetData resets some
 * icon visibility, stores the model and runs the mapped setter, which reads the stored
 * _bonusModel. Most setters follow the same pattern: pick the button layout from IsCollected via a
 * state-machine event on _buttonsContainer, hide every avatar through HideAllAvaIcons, show one,
 * then write the name and reward text. Collect clicks hand control back to the model through
 * FireProcess.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XLog;
using SYDENOR.Common.Model;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI.ModelView.V3;
using SYDENOR.Common.Utils;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.SlotoCardsBingo;
using BRITEVEX.CommonViews.Scroll;
using BRITEVEX.Shared.Gifts.Model.ListItems;
using BRITEVEX.UserBonuses;
using BRITEVEX.UserBonuses.API.Extension;
using BRITEVEX.UserBonuses.API.Model.Dto;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Glyph;
using Evtero.MVC;
using Evtero.Graphics.Effects;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using AppResources = BRITEVEX.TextResources.AppResources;
using Effect = Evtero.Graphics.Effect;
using Glyph = Evtero.Graphics.Glyph;

namespace BRITEVEX.Shared.Gifts.View.ListItems
{
    /// <summary>
    /// View responsible for displaying user's bonus data.
    /// </summary>
    [SceneResource("Popups/GiftsFriends/sceneFriendsGiftItem.object", ScreenConstructor.SharedCM)]
    public class UserBonusListItem : ScrollItemNode, IDataView<UserBonusItemModel>
    {
        /// <summary>
        /// Shared by all instances; only the Pachinko text setters and CheckGlyphForText write to
        /// it, and only at trace level.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(UserBonusListItem));

        /// <summary>
        /// Line cap passed to SetTrimmedTextMultiline for dynamic-text bonuses; the same value is
        /// used both before and after the label container switches to its multiline state.
        /// </summary>
        private const int DynamicTextMaxLines = 2;

        /// <summary>
        /// Built once in the constructor and only read in SetData. A bonus type missing from it
        /// gets just the visibility reset in SetData, and its text fields keep whatever they held
        /// before.
        /// </summary>
        private readonly Dictionary<BonusTypeId, Action> _dataActionsMap;
        /// <summary>
        /// Child of _userAva that loads the sender picture from a URL; its Loaded event decides
        /// whether the picture or a fallback icon is shown.
        /// </summary>
        private readonly WebImageNode _webImageNode;
        /// <summary>
        /// The model most recently passed to SetData after scene initialization; every setter, the
        /// click handler and the image-loaded callback read it, so they always act on the current
        /// row data.
        /// </summary>
        private UserBonusItemModel _bonusModel;

        #region Nodes

        /// <summary>
        /// Scene nodes filled by id lookup in InitializeComponents. They are public fields, and
        /// everything else in the class assumes they are non-null once that method has run.
        /// </summary>
        public ControlNode _promotion;
        public ControlNode _slotoBattlesAva;
        public ControlNode _compensationAva;
        public ControlNode _dailyChallengesAva;
        public ControlNode _auctionAva;
        public ControlNode _gemsGiftAva;
        public ControlNode _gameManiaAva;
        public ControlNode _bonusManiaAva;
        public ControlNode _bonusManiaRoyalFlip;
        public ControlNode _wildCardAva;
        public ControlNode _pachinkoAva;
        public ControlNode _ballinkoHeatAva;
        public ControlNode _silverLionTapGameAva;
        public ControlNode _cardPackAva;
        public ControlNode _promotionAva;
        /// <summary>
        /// Unlike the other avatars this is a WidgetNode; it hosts both the web image added in the
        /// constructor and the DefaultIcon child found in InitializeComponents.
        /// </summary>
        public WidgetNode _userAva;
        public ControlNode _lucyAva;
        public ControlNode _mole_ava;
        public ControlNode _slotoBoss_ava;
        public ControlNode _rubyVsPearl_ava;
        public ControlNode _slotoCash;
        public ControlNode _starDiceBooster;
        public ControlNode _coinsMini;
        public ControlNode _buttonsContainer;
        public ControlNode _stampCardAva;
        public ControlNode _cashbackIcon;
        public ControlNode _goldenBonusIcon;
        public ControlNode _lottoBonusPremium;
        public ControlNode _clanIndication;
        public ControlNode _triviaManiaIcon;
        public ControlNode _sCBingoIcon;
        public ControlNode _goFourIt;
        public ControlNode _leprechaunAva;
        public ControlNode _rafflesIndication;
        public ControlNode _tournamaniaPrizeIcon;
        public ControlNode _genericRecoveryBonusIcon;
        public ControlNode _defaultIcon;
        public ButtonNode _giftBackBtn;
        public BitmapTextNode _collectedTxt;
        public BitmapTextNode _giftLabel;
        public TtfTextNode _nameText;
        public ButtonNode _collectBtn;
        public BitmapTextNode _giftedBackTxt;
        public ButtonNode _collectAndGiftBackBtn;
        public ButtonNode _collectLeftBtn;
        public ButtonNode _inviteFriendBtn;
        public ButtonNode _noThanksBtn;
        public BitmapTextNode _inviteTxt;
        public ButtonNode _yellowCollectAndGiftBackBtn;
        public ButtonNode _yellowCollectBtn;
        public ControlNode _giftLabelContainer;
        public MultilineTtfTextNode _rafflesValue;
        public TtfTextNode _rafflesTitle;
        public ControlNode _tournamaniaLabelContainer;
        public ButtonNode _collectVideoBtn;
        public BitmapTextNode _messageTxt;
        public MultilineBitmapTextNode _giftLabelMultiline;
        public TtfTextNode _nameTextDynamic;
        public BitmapTextNode _tournamaniaPrizeTitle;
        public MultilineBitmapTextNode _tournamaniaPrizeValue;
        public BitmapTextNode _giftBackBtnBtnName;
        public BitmapTextNode _collectBtnBtnName;
        public BitmapTextNode _collectAndGiftBackBtnBtnName;
        public BitmapTextNode _collectLeftBtnBtnName;
        public BitmapTextNode _inviteFriendBtnBtnName;
        public BitmapTextNode _noThanksBtnBtnName;
        public BitmapTextNode _yellowCollectAndGiftBackBtnBtnName;
        public BitmapTextNode _yellowCollectBtnBtnName;
        #endregion

        /// <summary>
        /// The button-name fields used here are only assigned in InitializeComponents, so this body
        /// relies on that override having run during base construction.
        /// </summary>
        public UserBonusListItem(AbstractNode rootNode, IHierarchicContentManager contentManager, WebImageLoader webImageLoader)
            : base(rootNode, contentManager)
        {
            _collectBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_Collect;
            _collectLeftBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_Collect;
            // Four different collect buttons share one handler, so whichever layout the buttons
            // container shows, a collect tap ends in the same FireProcess call on the model.
            _collectBtn.Clicked += CollectButtonClicked;
            _collectLeftBtn.Clicked += CollectButtonClicked;
            _collectVideoBtn.Clicked += CollectButtonClicked;
            _yellowCollectBtn.Clicked += CollectButtonClicked;

            // The mask-and-glow effect is applied to the web image, so a loaded picture is drawn
            // through it rather than as a plain rectangle.
            Effect visualsEffect = MvcUtils.CreateMaskAndGlowEffect(ContentManager, _sceneObject.Game);
            _webImageNode = new WebImageNode(_sceneObject.Game, webImageLoader, true);
            _webImageNode.RenderStates.Effect = visualsEffect;
            // The handler runs when a URL set in SetAva finishes loading or fails, and toggles
            // between the picture and the fallback icons.
            _webImageNode.Loaded += WebImageSceneObjectOnLoaded;
            _userAva.AddChild(_webImageNode);

            // Several bonus types share one setter (both cashback types, both blast game sizes,
            // both Pachinko and both Pachinko heat variants, both SlotoBoss rewards). Adding a key
            // already present makes the collection initializer throw ArgumentException during
            // construction.
            _dataActionsMap = new Dictionary<BonusTypeId, Action>
            {
                {BonusTypeId.RegularDash, SetChallengesRewards},
                {BonusTypeId.SuperDash, SetSuperDashRewards},
                {BonusTypeId.DashBar, SetDashBarRewards},
                {BonusTypeId.MysteryGift, SetMysteryGiftData},
                {BonusTypeId.Promotional, SetPromotionalBonusData},
                {BonusTypeId.Compensational, SetCompensationalBonusData},
                {BonusTypeId.LucyBonus, SetLucyBonusData},
                {BonusTypeId.Cashback, SetCashbackBonusData},
                {BonusTypeId.CashbackInitial, SetCashbackBonusData},
                {BonusTypeId.StampCards, SetStampsBonusData},
                {BonusTypeId.BlastGameSmall, SetBlastGameRewardData},
                {BonusTypeId.BlastGameGrand, SetBlastGameRewardData},
                {BonusTypeId.GoldenBonus, SetGoldenBonusData},
                {BonusTypeId.GeneralGift, SetGeneralGiftData},
                {BonusTypeId.ContestPrize, SetContestPrizeData},
                {BonusTypeId.SlotoCardsBingo, SetSlotoCardsBingoData},
                {BonusTypeId.GenericRecovery, SetGenericRecoveryData},
                {BonusTypeId.RewardedVideosBonus, SetRewardedVideoBonus},
                {BonusTypeId.PachinkoWin, SetPachinkoWin},
                {BonusTypeId.PachinkoDeluxeWin, SetPachinkoWin},
                {BonusTypeId.LevelRush, SetLevelRushChallengeSucceed},
                {BonusTypeId.Leprechaun, SetLeprechaun},
                {BonusTypeId.ClanBonus, SetClanBonusData},
                {BonusTypeId.PromotionJourneyBonus, SetPromotionJorneyBonus},
                {BonusTypeId.Go4It, SetGo4ItBonusData},
                {BonusTypeId.ClanTrade, SetClanTradeData},
                {BonusTypeId.PachinkoHeatWin, SetPachinkoHeatWin},
                {BonusTypeId.PachinkoHeatDeluxeWin, SetPachinkoHeatWin},
                {BonusTypeId.BlastGameProgressiveJackpot, SetBlastGameJackpotData},
                {BonusTypeId.SocialLiftBonusReward, SetSocialLiftBonusData},
                {BonusTypeId.MolezillaGameBonusReward, SetMolezillaGameBonusData},
                {BonusTypeId.SlotoBossGameBonusReward, SetSlotoBossGameBonusData},
                {BonusTypeId.SlotoBossSagaBonusReward, SetSlotoBossGameBonusData},
                {BonusTypeId.ClanChallengesMidReward, SetClanChallengesMidRewardData},
                {BonusTypeId.ClanChallengesFinalReward, SetClanChallengesFinalRewardData},
                {BonusTypeId.Auctions, SetAuctionsRewardData},
                {BonusTypeId.StarDice, SetStarDiceBonusRewardData},
                {BonusTypeId.GoldenSpin, SetGoldenSpinRewardData},
                {BonusTypeId.LottoBonusPremium, SetLottoBonusPremiumRewardData},
                {BonusTypeId.SlotoBucksReward, SetSlotoBucksRewardData},
                {BonusTypeId.Migration, SetMigrationBonusData},
            };
        }

        /// <summary>
        /// Entry point for each row update. Hides the avatars listed below, then looks up the
        /// setter for the model's BonusType and runs it; the setter is responsible for everything
        /// else the row shows.
        /// </summary>
        public void SetData(UserBonusItemModel model, int tag)
        {
            // Before the scene is ready the call is ignored completely, including storing the
            // model, so nothing in the row changes.
            if (!IsSceneInitialized)
            {
                return;
            }

            // Stored before any setter runs, because each setter reads _bonusModel rather than
            // taking the model as a parameter.
            _bonusModel = model;

            // This reset covers only part of the icons; most setters also call HideAllAvaIcons,
            // which hides the rest and resets the state-machine-driven icons.
            _userAva.Visible = false;
            _lucyAva.Visible = false;
            _mole_ava.Visible = false;
            _slotoBoss_ava.Visible = false;
            _rubyVsPearl_ava.Visible = false;
            _slotoCash.Visible = false;
            _stampCardAva.Visible = false;
            _leprechaunAva.Visible = false;
            _gameManiaAva.Visible = false;
            _bonusManiaAva.Visible = false;
            _cardPackAva.Visible = false;
            _promotion.Visible = false;
            _goFourIt.Visible = false;
            _wildCardAva.Visible = false;
            _coinsMini.Visible = false;
            _silverLionTapGameAva.Visible = false;
            _bonusManiaRoyalFlip.Visible = false;

            Action setDataAction;
            // TryGetValue means an unmapped bonus type is not an error; the row simply keeps the
            // reset visibility above.
            if (_dataActionsMap.TryGetValue(model.BonusType, out setDataAction))
            {
                setDataAction();
            }
        }

        /// <summary>
        /// Order: button layout first, then icon, then texts. The icon step hides every avatar
        /// before showing the golden bonus icon, so it has to come before anything that shows an
        /// avatar.
        /// </summary>
        private void SetGoldenBonusData()
        {
            SetBonusState();
            SetGoldenBonusIcon();
            SetGoldenBonusInfo();
        }

        private void SetGoldenBonusIcon()
        {
            HideAllAvaIcons();
            // Shown by posting a state-machine event rather than by setting Visible;
            // HideAllAvaIcons posts the matching hide event.
            GoldenBonusIcon_Show();
        }

        private void SetGoldenBonusInfo()
        {
            _nameText.TextLineRenderer.Text = AppResources.Cashback_GoldenBonus_Title;
            // The amount is formatted with ToCommaSeparatedString and passed as the only format
            // argument to the reward resource.
            _giftLabel.TextLineRenderer.Text = string.Format(AppResources.Cashback_GoldenBonus_Reward, _bonusModel.Amount.ToCommaSeparatedString());
        }

        /// <summary>
        /// Shows the Lucy avatar after the full hide, so the hide must come first or the avatar
        /// would be switched off again.
        /// </summary>
        private void SetBlastGameJackpotData()
        {
            SetBonusState();
            HideAllAvaIcons();
            _lucyAva.Visible = true;
            _nameText.TextLineRenderer.Text = AppResources.Blast_Game_Recovery_Gift_Jackpot;
            _giftLabel.TextLineRenderer.Text = GetBlastGameJackpotRewardText();
        }

        private void SetBlastGameRewardData()
        {
            SetBonusState();
            HideAllAvaIcons();
            _lucyAva.Visible = true;
            _nameText.TextLineRenderer.Text = AppResources.Blast_Game_Recovery_Gift_Name;
            _giftLabel.TextLineRenderer.Text = GetBlastGameRewardText();
        }

        /// <summary>
        /// Only a coin reward produces text; for any other SkuId the gift label becomes an empty
        /// string.
        /// </summary>
        private string GetBlastGameJackpotRewardText()
        {
            var totalValue = _bonusModel.Amount;
            var skuId = _bonusModel.SkuId;

            switch (skuId)
            {
                case SkuId.Coins:
                    return string.Format(AppResources.Blast_Game_Recovery_Gift_Coins_Text, totalValue.ToCommaSeparatedString());
                default:
                    return string.Empty; // extensible
            }
        }

        /// <summary>
        /// Same as the jackpot variant but also handles SlotoCards, which uses a fixed resource
        /// with no amount. Example: SkuId Coins with Amount 5000 gives the coin resource formatted
        /// with the converted 5000; SkuId Gems gives an empty label.
        /// </summary>
        private string GetBlastGameRewardText()
        {
            var totalValue = _bonusModel.Amount;
            var skuId = _bonusModel.SkuId;

            switch (skuId)
            {
                case SkuId.Coins:
                    return string.Format(AppResources.Blast_Game_Recovery_Gift_Coins_Text, totalValue.ToCommaSeparatedString());
                case SkuId.SlotoCards:
                    return AppResources.Blast_Game_Recovery_Gift_Sloto_Cards_Text;
                default:
                    return string.Empty; // extensible
            }
        }

        /// <summary>
        /// Uses the dynamic layout for both states, so text goes to _nameTextDynamic and
        /// _giftLabelMultiline instead of the single-line labels.
        /// </summary>
        private void SetGeneralGiftData()
        {
            if (_bonusModel.IsCollected)
            {
                ButtonsContainer_ShowLucyCollectedTextDynamic();
            }
            else
            {
                ButtonsContainer_ShowDynamic();
            }

            // SetAva hides all avatars first and then, without dynamic text, shows _gemsGiftAva
            // only when the gift is Gems, so a non-Gems general gift ends up with no avatar from
            // this path.
            SetAva();
            // Only Gems gifts write any text here; for other SKUs the dynamic labels keep what
            // they held before.
            if (_bonusModel.SkuId == SkuId.Gems)
            {
                _nameTextDynamic.TextLineRenderer.Text = AppResources.Gems_gift_description;
                // Uses the fractional formatter instead of ToCommaSeparatedString, so a
                // non-integer gem amount keeps its fractional part in the label.
                _giftLabelMultiline.TextBlockRenderer.Text = _bonusModel.Amount.ToCommaSeparatedStringWithFractional();
            }
        }

        /// <summary>
        /// The prize icon is shown right after the full hide, because HideAllAvaIcons also hides
        /// _tournamaniaPrizeIcon.
        /// </summary>
        private void SetContestPrizeData()
        {
            HideAllAvaIcons();
            _tournamaniaPrizeIcon.Visible = true;

            if (_bonusModel.IsCollected)
            {
                ButtonsContainer_ShowTournamaniaPrizeCollected();
            }
            else
            {
                ButtonsContainer_ShowTournamaniaPrize();
            }

            _tournamaniaPrizeTitle.TextRenderer.Text = AppResources.ContestPrizeGiftTitle;
            // Cleared first so the one-line branches below, which never write a value, do not show
            // a previous row's amount.
            _tournamaniaPrizeValue.TextRenderer.Text = string.Empty;

            // A coin prize needs a positive amount to use the two-line layout. Example: Coins with
            // Amount 0 falls through to the last branch, showing the default icon and only the
            // title.
            if (_bonusModel.SkuId == SkuId.Coins && _bonusModel.Amount > 0)
            {
                TournamaniaLabelContainer_ShowTwoLines();
                TournamaniaPrizeIcon_Coins();
                var prizeCoins = _bonusModel.Amount.ToCommaSeparatedString();
                _tournamaniaPrizeValue.TextRenderer.Text = string.Format(AppResources.CoinsNoEMark, prizeCoins);
            }
            else if (_bonusModel.SkuId == SkuId.SlotoCards)
            {
                TournamaniaLabelContainer_ShowOneLine();
                TournamaniaPrizeIcon_Ace();
            }
            else
            {
                TournamaniaLabelContainer_ShowOneLine();
                TournamaniaPrizeIcon_Default();
            }
        }

        /// <summary>
        /// Challenges, Dash Bar and Super Dash bonuses all share SetChallengesRewardsData and
        /// differ only in the title resource passed in.
        /// </summary>
        private void SetChallengesRewards()
        {
            SetChallengesRewardsData(AppResources.Daily_Missions_Gift_Name);
        }

        private void SetDashBarRewards()
        {
            SetChallengesRewardsData(AppResources.Dash_Bar_Gift_Name);
        }

        private void SetSuperDashRewards()
        {
            SetChallengesRewardsData(AppResources.Super_Dash_Gift_Name);
        }

        /// <summary>
        /// The button layout comes from IsCollected alone, always in its dynamic form, so text is
        /// written to the dynamic name and multiline label nodes.
        /// </summary>
        private void SetChallengesRewardsData(string giftTitle)
        {
            if (_bonusModel.IsCollected)
            {
                ButtonsContainer_ShowLucyCollectedTextDynamic();
            }
            else
            {
                ButtonsContainer_ShowDynamic();
            }

            SetAva();
            _nameTextDynamic.TextLineRenderer.Text = giftTitle;
            // The description is built from every unit in RawData.SkuUnits rather than from the
            // single SkuId and Amount, so multi-reward challenges list all their parts.
            string description = MultipleRewardBonusTextsBuilder.GetDescriptionTextForChallenges(_bonusModel.RawData.SkuUnits);
            _giftLabelMultiline.TextBlockRenderer.Text = description;
        }

        /// <summary>
        /// _promotion is made visible before SetAva runs; HideAllAvaIcons does not touch that node,
        /// so it stays shown with its mystery-gift state.
        /// </summary>
        private void SetMysteryGiftData()
        {
            _promotion.Visible = true;
            Promotion_ShowMysteryGift();
            // For a mystery gift that is not collected, SetItemState picks the yellow collect
            // layout ahead of any dynamic-text check.
            SetBonusState();
            SetAva();
            _giftedBackTxt.Visible = false;
            _yellowCollectBtnBtnName.TextLineRenderer.Text = AppResources.Popups_btnName_Collect;
            // IsMysteryReplayable chooses between the two recovery texts; the amount is not shown
            // for mystery gifts.
            _giftLabel.TextLineRenderer.Text = _bonusModel.IsMysteryReplayable ? AppResources.Mystery_Gift_Recovered : AppResources.Mystery_Gift_recovery_bonus;
            _nameText.TextLineRenderer.Text = AppResources.Mystery_Gift_FeatureName;
        }

        /// <summary>
        /// Promotional, compensational, Lucy, stamp card and promotion journey bonuses all go
        /// through SetBonusData; only the fallback sender name differs.
        /// </summary>
        private void SetPromotionalBonusData()
        {
            SetBonusData(AppResources.Renvatra_Team);
        }

        private void SetCompensationalBonusData()
        {
            SetBonusData(AppResources.Customer_Support);
        }

        private void SetLucyBonusData()
        {
            SetBonusData(AppResources.Popups_Gift_sceneFriendsGiftItem_nameText_Lucy);
        }

        private void SetStampsBonusData()
        {
            SetBonusData(AppResources.StampCardsGCPBonusTitle);
        }

        /// <summary>
        /// The sender name argument is used only when the bonus has no dynamic text; dynamic
        /// bonuses take both name and message from AdditionalData instead.
        /// </summary>
        private void SetBonusData(string senderName)
        {
            SetBonusState();
            SetAva();

            if (_bonusModel.AdditionalData.IsDynamicText)
            {
                // The message is first trimmed to at most DynamicTextMaxLines lines in the current
                // layout; the line count after that decides whether the container needs its
                // multiline state.
                _giftLabelMultiline.SetTrimmedTextMultiline(_bonusModel.AdditionalData.Message, DynamicTextMaxLines);
                if (_giftLabelMultiline.GetLinesCount() > 1)
                {
                    // After switching the container to multiline, the same text is set again so
                    // the trim runs once more with the multiline state posted. A one-line message
                    // skips this and keeps the default layout.
                    GiftLabelContainer_ShowMultiline();
                    _giftLabelMultiline.SetTrimmedTextMultiline(_bonusModel.AdditionalData.Message, DynamicTextMaxLines);
                }

                _nameTextDynamic.TextLineRenderer.Text = _bonusModel.AdditionalData.SenderName;
            }
            else
            {
                // The format string depends on SkuId; for a SKU with no matching resource
                // GetCompensationText returns an empty string, so the label ends up empty.
                _giftLabel.TextLineRenderer.Text = string.Format(GetCompensationText(), _bonusModel.Amount.ToCommaSeparatedString());
                _nameText.TextLineRenderer.Text = senderName;
            }
        }

        /// <summary>
        /// Maps the bonus SKU to the format resource used by SetBonusData. Coins and Gems use the
        /// sent-you resources; ExtraPicks and SlotoBucks use their own compensation texts.
        /// </summary>
        private string GetCompensationText()
        {
            switch (_bonusModel.SkuId)
            {
                case SkuId.Coins:
                    return AppResources.Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouCoins;
                case SkuId.Gems:
                    return AppResources.Popups_Gift_sceneFriendsGiftItem_giftLabel_SentYouGems;
                case SkuId.ExtraPicks:
                    return AppResources.Blast_Game_Extra_Picks_Compensation;
                case SkuId.SlotoBucks:
                    return AppResources.Sloto_Bucks_Compensation_Gift_Label;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Serves both Cashback and CashbackInitial; the icon and info helpers split on the
        /// sub-type string and on the two model flags.
        /// </summary>
        private void SetCashbackBonusData()
        {
            SetBonusState();
            SetCashbackBonusIcon();
            SetCashbackBonusInfo();
        }

        private void SetCashbackBonusIcon()
        {
            // The full hide also posts the cashback icon's default event, and the switch below
            // must run after it or the specific icon state would be reset.
            HideAllAvaIcons();

            string bonusSubType = _bonusModel.BonusSubType;
            // Matched as exact, case-sensitive strings. Any other sub-type, including null, takes
            // the default branch, which leaves the cashback icon in its default state and shows
            // the Lucy avatar instead.
            switch (bonusSubType)
            {
                case "CLUB":
                    CashbackIcon_ShowCashbackRegular();
                    break;
                case "CLUB_VIP":
                    CashbackIcon_ShowCashbackPrasInClub();
                    break;
                case "VIP":
                    CashbackIcon_ShowCashbackPras();
                    break;
                case "PROMO_DELUXE":
                    CashbackIcon_ShowPaybackDeluxe();
                    break;
                default:
                    CashbackIcon_Default();
                    _lucyAva.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Starts from empty strings so that a model that is neither IsCashback nor
        /// IsCashbackInitial ends with an empty title and an empty gift label.
        /// </summary>
        private void SetCashbackBonusInfo()
        {
            var title = string.Empty;
            var description = string.Empty;

            if (_bonusModel.IsCashback)
            {
                string bonusSubType = _bonusModel.BonusSubType;
                // CLUB, CLUB_VIP and VIP share one title and text; every other sub-type,
                // PROMO_DELUXE included, gets the promo texts, even though the icon helper treats
                // PROMO_DELUXE separately.
                switch (bonusSubType)
                {
                    case "CLUB":
                    case "CLUB_VIP":
                    case "VIP":
                        // string.Format with no arguments still parses braces in the resource
                        // text, so doubled braces collapse to single ones.
                        title = string.Format(AppResources.Cashback_Bonus_GCP_Title);
                        description = AppResources.Cashback_Bonus_GCP_Text;
                        break;
                    default:
                        title = AppResources.Cashback_Promo_Bonus_GCP_Title;
                        description = AppResources.Cashback_Promo_Bonus_GCP_text;
                        break;
                }
            }
            else if (_bonusModel.IsCashbackInitial)
            {
                title = AppResources.Cashback_Initial_Bonus_GCP_Title;
                description = AppResources.Cashback_Initial_Bonus_GCP_Text;
            }

            _nameText.TextLineRenderer.Text = title;
            // Example: description empty and Amount 100 gives string.Format of an empty format,
            // which yields an empty label.
            _giftLabel.TextLineRenderer.Text = string.Format(description, _bonusModel.Amount.ToCommaSeparatedString());
        }

        /// <summary>
        /// The Bingo icon is driven by a state-machine event; it is shown after the full hide,
        /// which posts the matching hide event.
        /// </summary>
        private void SetSlotoCardsBingoData()
        {
            HideAllAvaIcons();
            SCBingoIcon_Show();
            SetBonusState();
            _nameText.TextLineRenderer.Text = AppResources.SlotoCardsBingoBonusTitle;
            // The bonus-specific info is read from RawData with GetBonusInfo and passed, together
            // with Amount, to the shared text builder.
            _giftLabel.TextLineRenderer.Text = MultipleRewardBonusTextsBuilder.GetDescriptionForSlotoCardsBingo(_bonusModel.RawData.GetBonusInfo<SlotoCardsBingoBonusInfo>(), _bonusModel.Amount);
        }

        /// <summary>
        /// Only the icon and the button layout are set; no name or gift text is written here, so
        /// the generic recovery layout presumably relies on its own scene content.
        /// </summary>
        private void SetGenericRecoveryData()
        {
            HideAllAvaIcons();
            _genericRecoveryBonusIcon.Visible = true;

            if(_bonusModel.IsCollected)
            {
                ButtonsContainer_ShowGenericRecoveryBonusCollected();
            }
            else
            {
                ButtonsContainer_ShowGenericRecoveryBonus();
            }
        }

        /// <summary>
        /// Picks the button layout for standard bonuses. It only posts events to _buttonsContainer
        /// and touches no avatar, so it may run before or after HideAllAvaIcons.
        /// </summary>
        private void SetBonusState()
        {
            if (_bonusModel.IsCollected)
            {
                SetCollectedItemState();
            }
            else
            {
                SetItemState();
            }
        }

        /// <summary>
        /// Always starts with a full hide, so any avatar a caller made visible earlier is switched
        /// off; callers that want an extra node, such as _promotion, use nodes this hide leaves
        /// alone.
        /// </summary>
        private void SetAva()
        {
            HideAllAvaIcons();

            // For dynamic-text bonuses the sender picture comes from the URL; the load result is
            // handled in WebImageSceneObjectOnLoaded, which may swap in a fallback icon.
            if (_bonusModel.AdditionalData.IsDynamicText)
            {
                _userAva.Visible = true;
                _webImageNode.Url = _bonusModel.AdditionalData.ImageUrl;
            }
            else
            {
                // Each flag sets one avatar, so several can end up visible if the model reports
                // more than one flag. A model with none of these flags shows no avatar.
                _promotionAva.Visible = _bonusModel.IsPromotional;
                _compensationAva.Visible = _bonusModel.IsCompensation || _bonusModel.IsPromotionJorneyBonus;
                _lucyAva.Visible = _bonusModel.IsLucyGift;
                _stampCardAva.Visible = _bonusModel.IsStampCard;
                // Dashes bonuses are recognised by an extension on BonusTypeId rather than by a
                // model flag.
                _dailyChallengesAva.Visible = _bonusModel.BonusType.IsDashesBonusType();
                _gemsGiftAva.Visible = _bonusModel.IsGeneralGift && _bonusModel.SkuId == SkuId.Gems;
            }
        }

        /// <summary>
        /// Resets every avatar and icon a setter may show: plain nodes by Visible, and icons driven
        /// by state machines by posting their default or hide events. _userAva is not touched here;
        /// SetData and SetAva handle it.
        /// </summary>
        private void HideAllAvaIcons()
        {
            _promotionAva.Visible = false;
            _compensationAva.Visible = false;
            _lucyAva.Visible = false;
            _rubyVsPearl_ava.Visible = false;
            _slotoCash.Visible = false;
            _mole_ava.Visible = false;
            _slotoBoss_ava.Visible = false;
            _stampCardAva.Visible = false;
            _dailyChallengesAva.Visible = false;
            _gemsGiftAva.Visible = false;
            _tournamaniaPrizeIcon.Visible = false;
            _genericRecoveryBonusIcon.Visible = false;
            _pachinkoAva.Visible = false;
            _ballinkoHeatAva.Visible = false;
            _leprechaunAva.Visible = false;
            _gameManiaAva.Visible = false;
            _bonusManiaAva.Visible = false;
            _cardPackAva.Visible = false;
            _goFourIt.Visible = false;
            _wildCardAva.Visible = false;
            _auctionAva.Visible = false;
            _starDiceBooster.Visible = false;
            _coinsMini.Visible = false;
            _silverLionTapGameAva.Visible = false;
            _bonusManiaRoyalFlip.Visible = false;

            CashbackIcon_Default();
            GoldenBonusIcon_Hide();
            TriviaManiaIcon_Hide();
            SCBingoIcon_Hide();
            ClanIndication_HideIndication();
        }

        /// <summary>
        /// A collected bonus shows the collected-text layout, in its dynamic variant when the bonus
        /// carries dynamic text.
        /// </summary>
        private void SetCollectedItemState()
        {
            if (_bonusModel.AdditionalData.IsDynamicText)
            {
                ButtonsContainer_ShowLucyCollectedTextDynamic();
            }
            else
            {
                ButtonsContainer_ShowLucyCollectedText();
            }
        }

        /// <summary>
        /// Priority order: mystery gift first, then dynamic text, then the plain Lucy collect
        /// button. A dynamic-text mystery gift therefore still gets the yellow layout.
        /// </summary>
        private void SetItemState()
        {
            if (_bonusModel.IsMysteryGift)
            {
                ButtonsContainer_ShowYellowCollectGiftedBack();
            }
            else if (_bonusModel.AdditionalData.IsDynamicText)
            {
                ButtonsContainer_ShowDynamic();
            }
            else
            {
                ButtonsContainer_ShowLucyCollectButton();
            }
        }

        /// <summary>
        /// Shared by all four collect buttons; the model decides what collecting means, and this
        /// view only forwards the tap.
        /// </summary>
        private void CollectButtonClicked()
        {
            _bonusModel.FireProcess();
        }

        /// <summary>
        /// isLoaded true shows the sender picture and hides the fallbacks; false hides _userAva and
        /// shows a type-specific avatar plus _defaultIcon. The branch reads _bonusModel when the
        /// callback fires, not when the URL was set.
        /// </summary>
        private void WebImageSceneObjectOnLoaded(bool isLoaded)
        {
            _userAva.Visible = isLoaded;
            // Compensation and promotion journey bonuses fall back to the compensation avatar;
            // every other type falls back to the promotion avatar.
            if(_bonusModel.IsCompensation || _bonusModel.IsPromotionJorneyBonus)
            {
                _compensationAva.Visible = !isLoaded;
            }
            else
            {
                _promotionAva.Visible = !isLoaded;
            }
            _defaultIcon.Visible = !isLoaded;
        }

        /// <summary>
        /// No avatar is shown after the hide; the rewarded-video layouts have their own message
        /// text node, set below.
        /// </summary>
        private void SetRewardedVideoBonus()
        {
            HideAllAvaIcons();

            if (_bonusModel.IsCollected)
            {
                ButtonsContainer_ShowRewardedVideoBonusCollected();
            }
            else
            {
                ButtonsContainer_ShowRewardedVideoBonus();
            }

            // Written regardless of collected state, so both the collect and collected layouts
            // carry the same amount message.
            _messageTxt.TextRenderer.Text = string.Format(AppResources.RewardedVideos_Bonus_Text, _bonusModel.Amount.ToCommaSeparatedString());
        }

        /// <summary>
        /// Only a Pachinko SKU changes the row; for any other SKU the method does nothing beyond
        /// the reset SetData already did.
        /// </summary>
        private void SetLevelRushChallengeSucceed()
        {
            if (_bonusModel.SkuId == SkuId.Pachinko)
            {
                // The heat check on RawData picks the avatar; the fixed play text is passed as the
                // message, so the Pachinko description builder is skipped.
                ControlNode ava = _bonusModel.RawData.IsPachinkoHeatUserBonus() ? _ballinkoHeatAva : _pachinkoAva;
                SetPachinkoBonusGenericState(ava, AppResources.Pachinko_Title_Classic, AppResources.Pachinko_Reward_PlayText);
            }
        }

        /// <summary>
        /// Branch order matters: a bonus whose BonusSkuId is one of the first five SKUs takes the
        /// title branch even if its units include Piggy. A SKU matching no branch leaves the row
        /// unchanged.
        /// </summary>
        private void SetAuctionsRewardData()
        {
            if (_bonusModel.RawData.BonusSkuId == SkuId.Coins ||
                _bonusModel.RawData.BonusSkuId == SkuId.MegaBonanza ||
                _bonusModel.RawData.BonusSkuId == SkuId.LevelBoom ||
                _bonusModel.RawData.BonusSkuId == SkuId.StarDice ||
                _bonusModel.RawData.BonusSkuId == SkuId.Gems)
            {
                SetAuctionsBonusGenericState(_auctionAva, AppResources.Auctions_Title);
            }
            else if (_bonusModel.RawData.SkuUnits.Any(u => u.skuId == SkuId.Piggy))
            {
                SetAuctionsBonusGenericState(_auctionAva, AppResources.Auctions_Reward_SkuText);
            }
            else if (_bonusModel.RawData.BonusSkuId == SkuId.SlotoCards)
            {
                SetAuctionsBonusGenericState(_cardPackAva, AppResources.Auctions_Reward_SkuText);
            }
            else if (_bonusModel.RawData.BonusSkuId == SkuId.GameMania)
            {
                SetAuctionsBonusGenericState(_gameManiaAva, AppResources.Auctions_Reward_SkuText);
            }
            else if (_bonusModel.RawData.BonusSkuId == SkuId.MiniGame)
            {
                SetAuctionsBonusGenericState(_wildCardAva, AppResources.Auctions_Reward_SkuText);
            }
            else if (_bonusModel.RawData.BonusSkuId == SkuId.MfeBonusGame || _bonusModel.RawData.BonusSkuId == SkuId.SicBo)
            {
                SetAuctionsBonusGenericState(_bonusManiaAva, AppResources.Auctions_Reward_SkuText);
            }
        }

        /// <summary>
        /// The title is applied to the dynamic name node and checked for missing glyphs; the
        /// description is built by the auctions builder, which also gets a pre-formatted coin
        /// string and the machine name.
        /// </summary>
        private void SetAuctionsBonusGenericState(ControlNode ava, string title)
        {
            HideAllAvaIcons();

            ava.Visible = true;

            if (_bonusModel.IsCollected)
            {
                ButtonsContainer_ShowLucyCollectedTextDynamic();
            }
            else
            {
                ButtonsContainer_ShowDynamic();
            }

            _nameTextDynamic.TextLineRenderer.Text = title;
            CheckGlyphForText(_nameTextDynamic.TextLineRenderer, title);

            // Example: Amount 2000 is formatted by ToCommaSeparatedString and placed in the
            // coins-recovery resource, and that string is passed to the builder, which decides how
            // it is used alongside RawData.
            string description = MultipleRewardBonusTextsBuilder.GetDescriptionForAuctions(_bonusModel.RawData, string.Format(AppResources.Auctions_Coins_Recovery_Reward_Text, _bonusModel.Amount.ToCommaSeparatedString()), _bonusModel.AdditionalData.MachineName);
            _giftLabelMultiline.TextBlockRenderer.Text = description;
            CheckGlyphForText(_giftLabelMultiline.TextBlockRenderer, description);
        }

        private void SetPachinkoWin()
        {
            SetPachinkoWinInternal(false);
        }

        private void SetPachinkoHeatWin()
        {
            SetPachinkoWinInternal(true);
        }

        /// <summary>
        /// isHeatBonus only affects the first two branches; SlotoCards, GameMania, MiniGame and the
        /// bonus-game SKUs use their own avatars either way. A SKU matching no branch leaves the
        /// row unchanged.
        /// </summary>
        private void SetPachinkoWinInternal(bool isHeatBonus)
        {
            if (_bonusModel.RawData.BonusSkuId == SkuId.Coins ||
                _bonusModel.RawData.BonusSkuId == SkuId.MegaBonanza ||
                _bonusModel.RawData.BonusSkuId == SkuId.LevelBoom ||
                _bonusModel.RawData.BonusSkuId == SkuId.StarDice ||
                _bonusModel.RawData.BonusSkuId == SkuId.Gems)
            {
                SetPachinkoBonusGenericState(isHeatBonus ? _ballinkoHeatAva : _pachinkoAva, AppResources.Pachinko_Title_Classic);
            }
            else if (_bonusModel.RawData.SkuUnits.Any(u => u.skuId == SkuId.Piggy))
            {
                SetPachinkoBonusGenericState(isHeatBonus ? _ballinkoHeatAva : _pachinkoAva, AppResources.Pachinko_Reward_SkuText);
            }
            else if (_bonusModel.RawData.BonusSkuId == SkuId.SlotoCards)
            {
                SetPachinkoBonusGenericState(_cardPackAva, AppResources.Pachinko_Reward_SkuText);
            }
            else if (_bonusModel.RawData.BonusSkuId == SkuId.GameMania)
            {
                SetPachinkoBonusGenericState(_gameManiaAva, AppResources.Pachinko_Reward_SkuText);
            }
            else if (_bonusModel.RawData.BonusSkuId == SkuId.MiniGame)
            {
                SetPachinkoBonusGenericState(_wildCardAva, AppResources.Pachinko_Reward_SkuText);
            }
            else if (_bonusModel.RawData.BonusSkuId == SkuId.MfeBonusGame || _bonusModel.RawData.BonusSkuId == SkuId.SicBo)
            {
                SetPachinkoBonusGenericState(_bonusManiaAva, AppResources.Pachinko_Reward_SkuText);
            }
        }

        /// <summary>
        /// Shared by the Pachinko win and level rush setters. When message is null the description
        /// comes from the Pachinko builder; otherwise the given message is used as is.
        /// </summary>
        private void SetPachinkoBonusGenericState(ControlNode ava, string title, string message = null)
        {
            HideAllAvaIcons();

            ava.Visible = true;


            // The dynamic layouts are used in both states, matching the dynamic name and multiline
            // nodes written below.
            if (_bonusModel.IsCollected)
            {
                ButtonsContainer_ShowLucyCollectedTextDynamic();
            }
            else
            {
                ButtonsContainer_ShowDynamic();
            }

            Log.Trace("Check Pachinko bonus texts.");
            _nameTextDynamic.TextLineRenderer.Text = title;
            // Traces the requested title next to the renderer's visual text and its glyph
            // provider's text, so a mismatch between them shows up in the log.
            Log.Trace($"Pachinko bonus description -> {title}, " +
                      $"Visual text -> {_nameTextDynamic.TextLineRenderer.VisualText}," +
                      $"Glyph provider text -> {_nameTextDynamic.TextLineRenderer.GlyphLineProvider.Text}.");
            CheckGlyphForText(_nameTextDynamic.TextLineRenderer, title);

            // Only the level rush path passes a message; the win paths pass none and get the
            // builder output.
            string description = message ??
                                 MultipleRewardBonusTextsBuilder.GetDescriptionForPachinko(
                                     _bonusModel.RawData, _bonusModel.Amount, _bonusModel.AdditionalData.MachineName);
            _giftLabelMultiline.TextBlockRenderer.Text = description;
            Log.Trace($"Pachinko bonus description -> {description}, " +
                      $"Visual text -> {_giftLabelMultiline.TextBlockRenderer.VisualText}, " +
                      $"Glyph provider text -> {_giftLabelMultiline.TextBlockRenderer.GlyphBlockProvider.Text}.");
            CheckGlyphForText(_giftLabelMultiline.TextBlockRenderer, description);
        }

        /// <summary>
        /// Looks up each character separately in the renderer's glyph map and traces any character
        /// with no usable glyphs. Example: text "AB" where only B is missing logs one line for B; a
        /// character appearing twice is logged twice. Nothing is changed, it only logs.
        /// </summary>
        private void CheckGlyphForText(ITextRenderer textRenderer, string text)
        {
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                Glyph[] glyphs = textRenderer.GlyphMap.GetGlyphs(c.ToString());
                // A lookup counts as missing when the result is null, empty, the shared empty
                // glyph line's array, or contains a null entry.
                if (glyphs == null ||
                    glyphs.Length == 0 ||
                    glyphs == GlyphLine.EmptyGlyphLine.Glyphs ||
                    glyphs.Any(g => g is null))
                {
                    Log.Trace($"Text {text} -> no glyphs for {c}.");
                }
            }
        }

        /// <summary>
        /// Unlike SetBonusState, this always uses the non-dynamic Lucy layouts, whatever the
        /// model's dynamic-text flag says.
        /// </summary>
        private void SetLeprechaun()
        {
            HideAllAvaIcons();

            if (_bonusModel.IsCollected)
            {
                ButtonsContainer_ShowLucyCollectedText();
            }
            else
            {
                ButtonsContainer_ShowLucyCollectButton();
            }

            _leprechaunAva.Visible = true;
            _nameText.TextLineRenderer.Text = AppResources.LeprechaunBonusTitle;
            _giftLabel.TextLineRenderer.Text = string.Format(AppResources.LeprechaunBonusMessage, _bonusModel.Amount.ToCommaSeparatedString());
        }

        /// <summary>
        /// Hides all avatars and then shows the clan indication through its state machine, so the
        /// clan bonus, trade and challenge rows all share the same icon.
        /// </summary>
        private void SetClanIcon()
        {
            HideAllAvaIcons();
            ClanIndication_ShowIndication();
        }

        /// <summary>
        /// Layout first, then icon, then texts; the clan texts are fixed resources with no amount.
        /// </summary>
        private void SetClanBonusData()
        {
            SetBonusState();
            SetClanIcon();
            SetClanBonusInfo();
        }

        /// <summary>
        /// _goFourIt is shown last, after the hide, so it is the only avatar left visible.
        /// </summary>
        private void SetGo4ItBonusData()
        {
            HideAllAvaIcons();
            SetBonusState();
            SetGo4ItBonusInfo();
            _goFourIt.Visible = true;
        }

        private void SetGo4ItBonusInfo()
        {
            _nameText.TextLineRenderer.Text = AppResources.Go4It_Header_Text;
            _giftLabel.TextLineRenderer.Text = GetGo4ItGameRewardText();
        }

        /// <summary>
        /// A bonus with more than one sku unit always gets the several-rewards text. With one unit,
        /// only Coins produces an amount text; other SKUs give an empty label.
        /// </summary>
        private string GetGo4ItGameRewardText()
        {
            if (_bonusModel.RawData.SkuUnits.Length > 1)
            {
                return AppResources.Go4It_Several_Rewards_Text;
            }

            switch (_bonusModel.SkuId)
            {
                case SkuId.Coins:
                    return string.Format(AppResources.Go4It_Gift_Coins_Text, _bonusModel.Amount.ToCommaSeparatedString());
                default:
                    return string.Empty; // extensible
            }
        }

        private void SetClanBonusInfo()
        {
            _nameText.TextLineRenderer.Text = string.Format(AppResources.GCP_SlotoClans_Bonus_Title);
            _giftLabel.TextRenderer.Text = string.Format(AppResources.GCP_SlotoClans_Bonus_Description);
        }

        private void SetClanTradeData()
        {
            SetBonusState();
            SetClanIcon();
            SetClanTradeInfo();
        }

        private void SetClanTradeInfo()
        {
            _nameText.TextLineRenderer.Text = string.Format(AppResources.GCP_SlotoClans_Trade_Title);
            _giftLabel.TextRenderer.Text = string.Format(AppResources.GCP_SlotoClans_Trade_Description);
        }

        /// <summary>
        /// Common part of both clan challenge reward rows; callers then set only the gift label.
        /// </summary>
        private void SetClanChallengesInfo()
        {
            SetBonusState();
            SetClanIcon();
            SetClanChallengesTitle();
        }

        private void SetClanChallengesTitle()
        {
            _nameText.TextLineRenderer.Text = AppResources.GCP_SlotoClans_Challenges_Title;
        }

        private void SetClanChallengesMidRewardData()
        {
            SetClanChallengesInfo();
            // A coin mid reward shows its amount; any other SKU shows the fixed mid-reward
            // subtitle.
            _giftLabel.TextRenderer.Text = _bonusModel.SkuId == SkuId.Coins
                ? string.Format(AppResources.GCP_SlotoClans_Challenges_Coins_Reward, _bonusModel.Amount.ToCommaSeparatedString())
                : AppResources.GCP_SlotoClans_Challenges_Mid_Reward_SubTitle;
        }

        private void SetClanChallengesFinalRewardData()
        {
            SetClanChallengesInfo();
            _giftLabel.TextRenderer.Text = AppResources.GCP_SlotoClans_Challenges_Final_Reward_SubTitle;
        }

        private void SetPromotionJorneyBonus()
        {
            SetBonusData(AppResources.JorneyPromotionalBonusName);
        }

        /// <summary>
        /// Ruby vs pearl, Molezilla and SlotoBoss rows differ only in avatar and title; all use
        /// GetSocialLiftBonusRewardText.
        /// </summary>
        private void SetSocialLiftBonusData()
        {
            SetBonusState();
            HideAllAvaIcons();
            _rubyVsPearl_ava.Visible = true;
            _nameText.TextLineRenderer.Text = AppResources.Ruby_Vs_Pearl_Social_Bonus;
            _giftLabel.TextLineRenderer.Text = GetSocialLiftBonusRewardText();
        }

        private void SetMolezillaGameBonusData()
        {
            SetBonusState();
            HideAllAvaIcons();
            _mole_ava.Visible = true;
            _nameText.TextLineRenderer.Text = AppResources.Molezilla_Social_Bonus;
            _giftLabel.TextLineRenderer.Text = GetSocialLiftBonusRewardText();
        }

        private void SetSlotoBossGameBonusData()
        {
            SetBonusState();
            HideAllAvaIcons();
            _slotoBoss_ava.Visible = true;
            _nameText.TextLineRenderer.Text = AppResources.SlotoBoss_Social_Bonus;
            _giftLabel.TextLineRenderer.Text = GetSocialLiftBonusRewardText();
        }

        /// <summary>
        /// Only coins produce text; for other SKUs the label is an empty string. Example: Coins
        /// with Amount 300 gives the social coins resource formatted with the converted 300.
        /// </summary>
        private string GetSocialLiftBonusRewardText()
        {
            var totalValue = _bonusModel.Amount;
            var skuId = _bonusModel.SkuId;

            switch (skuId)
            {
                case SkuId.Coins:
                    return string.Format(AppResources.Social_Bonus_Reward_Coins_Text, totalValue.ToCommaSeparatedString());
                default:
                    return string.Empty; // extensible
            }
        }

        /// <summary>
        /// The label uses the generic You_Got_Coins resource with Amount, whatever SkuId the bonus
        /// has.
        /// </summary>
        private void SetStarDiceBonusRewardData()
        {
            SetBonusState();
            HideAllAvaIcons();
            _starDiceBooster.Visible = true;
            _nameText.TextLineRenderer.Text = AppResources.Star_Dice_Booster_Prize;
            _giftLabel.TextLineRenderer.Text = string.Format(AppResources.You_Got_Coins, _bonusModel.Amount.ToCommaSeparatedString());
        }

        /// <summary>
        /// The base helper sets the layout, the coin avatar and the amount label; only the title is
        /// written here, after the base helper.
        /// </summary>
        private void SetGoldenSpinRewardData()
        {
            SetTimeBonusBaseRewardData();
            _nameText.TextLineRenderer.Text = AppResources.Golden_Spin_Prize;
        }

        private void SetLottoBonusPremiumRewardData()
        {
            SetTimeBonusBaseRewardData();
            _nameText.TextLineRenderer.Text = AppResources.Lotto_Bonus_Premium_Prize;
        }

        private void SetSlotoBucksRewardData()
        {
            SetBonusState();
            HideAllAvaIcons();
            _lucyAva.Visible = true;
            _nameText.TextLineRenderer.Text = AppResources.Sloto_Bucks_Reward_Name;
            _giftLabel.TextLineRenderer.Text = string.Format(AppResources.You_Got_Sloto_Bucks, _bonusModel.Amount.ToCommaSeparatedString());
        }

        /// <summary>
        /// Shared by the golden spin and lotto premium rows; it does not write the name text, so
        /// callers must set it afterwards.
        /// </summary>
        private void SetTimeBonusBaseRewardData()
        {
            SetBonusState();
            HideAllAvaIcons();
            _coinsMini.Visible = true;
            _giftLabel.TextLineRenderer.Text = string.Format(AppResources.You_Got_Coins, _bonusModel.Amount.ToCommaSeparatedString());
        }

        /// <summary>
        /// Same layout as the time bonus rows but with its own title and subtitle resources.
        /// </summary>
        private void SetMigrationBonusData()
        {
            SetBonusState();
            HideAllAvaIcons();
            _coinsMini.Visible = true;
            _nameText.TextLineRenderer.Text = AppResources.Popups_GiftPopup_MigrationBonus_Title;
            _giftLabel.TextLineRenderer.Text = string.Format(AppResources.Popups_GiftPopup_MigrationBonus_Subtitle, _bonusModel.Amount.ToCommaSeparatedString());
        }

        /// <summary>
        /// Public wrappers that post named events to a node's state machine; each event string must
        /// match a state name in the scene file, or the node will not change.
        /// </summary>
        public void Promotion_Default()
        {
            _promotion.PostStateMachineEvent("default");
        }
        public void Promotion_ShowMysteryGift()
        {
            _promotion.PostStateMachineEvent("ShowMysteryGift");
        }
        public void SlotoBattlesAva_Default()
        {
            _slotoBattlesAva.PostStateMachineEvent("default");
        }
        public void SlotoBattlesAva_ShowSlotoBattlesAva()
        {
            _slotoBattlesAva.PostStateMachineEvent("ShowSlotoBattlesAva");
        }
        public void DefaultIcon_ShowManIcon()
        {
            _defaultIcon.PostStateMachineEvent("ShowManIcon");
        }
        public void DefaultIcon_ShowWomanIcon()
        {
            _defaultIcon.PostStateMachineEvent("ShowWomanIcon");
        }
        /// <summary>
        /// Button layout events for _buttonsContainer; each setter posts exactly one of these to
        /// choose which buttons and texts the row shows.
        /// </summary>
        public void ButtonsContainer_ShowGiftBackAndCollectedText()
        {
            _buttonsContainer.PostStateMachineEvent("ShowGiftBackAndCollectedText");
        }
        public void ButtonsContainer_ShowGiftBack()
        {
            _buttonsContainer.PostStateMachineEvent("ShowGiftBack");
        }
        public void ButtonsContainer_ShowGiftBackAndCollectText()
        {
            _buttonsContainer.PostStateMachineEvent("ShowGiftBackAndCollectText");
        }
        public void ButtonsContainer_ShowLucyCollectButton()
        {
            _buttonsContainer.PostStateMachineEvent("ShowLucyCollectButton");
        }
        public void ButtonsContainer_ShowLucyCollectedText()
        {
            _buttonsContainer.PostStateMachineEvent("ShowLucyCollectedText");
        }
        public void ButtonsContainer_ShowCollectAndGiftBackButtons()
        {
            _buttonsContainer.PostStateMachineEvent("ShowCollectAndGiftBackButtons");
        }
        public void ButtonsContainer_ShowInviteFriendsButton()
        {
            _buttonsContainer.PostStateMachineEvent("ShowInviteFriendsButton");
        }
        public void ButtonsContainer_ShowInviteWasSent()
        {
            _buttonsContainer.PostStateMachineEvent("ShowInviteWasSent");
        }
        public void ButtonsContainer_ShowMysteryGiftCollectAndGiftBack()
        {
            _buttonsContainer.PostStateMachineEvent("ShowMysteryGiftCollectAndGiftBack");
        }
        public void ButtonsContainer_ShowCollectOnly()
        {
            _buttonsContainer.PostStateMachineEvent("ShowCollectOnly");
        }
        public void ButtonsContainer_ShowYellowCollectGiftedBack()
        {
            _buttonsContainer.PostStateMachineEvent("ShowYellowCollectGiftedBack");
        }
        public void ButtonsContainer_ShowDynamic()
        {
            _buttonsContainer.PostStateMachineEvent("ShowDynamic");
        }
        public void ButtonsContainer_ShowRaffles()
        {
            _buttonsContainer.PostStateMachineEvent("ShowRaffles");
        }
        public void ButtonsContainer_ShowRafflesCollected()
        {
            _buttonsContainer.PostStateMachineEvent("ShowRafflesCollected");
        }
        public void ButtonsContainer_ShowLucyCollectedTextDynamic()
        {
            _buttonsContainer.PostStateMachineEvent("ShowLucyCollectedTextDynamic");
        }

        public void ButtonsContainer_ShowSlotoBattlesCollectButton()
        {
            _buttonsContainer.PostStateMachineEvent("ShowSlotoBattlesCollectButton");
        }
        public void ButtonsContainer_ShowSlotoBattlesCollectedText()
        {
            _buttonsContainer.PostStateMachineEvent("ShowSlotoBattlesCollectedText");
        }
        public void ButtonsContainer_ShowTournamaniaPrize()
        {
            _buttonsContainer.PostStateMachineEvent("ShowTournamaniaPrize");
        }
        public void ButtonsContainer_ShowTournamaniaPrizeCollected()
        {
            _buttonsContainer.PostStateMachineEvent("ShowTournamaniaPrizeCollected");
        }
        public void ButtonsContainer_ShowGenericRecoveryBonus()
        {
            _buttonsContainer.PostStateMachineEvent("ShowGenericRecoveryBonus");
        }
        public void ButtonsContainer_ShowGenericRecoveryBonusCollected()
        {
            _buttonsContainer.PostStateMachineEvent("ShowGenericRecoveryBonusCollected");
        }
        public void ButtonsContainer_ShowRewardedVideoBonus()
        {
            _buttonsContainer.PostStateMachineEvent("ShowRewardedVideoBonus");
        }
        public void ButtonsContainer_ShowRewardedVideoBonusCollected()
        {
            _buttonsContainer.PostStateMachineEvent("ShowRewardedVideoBonusCollected");
        }
        /// <summary>
        /// Hover and up events for each button; the two hover events differ only in whether a sound
        /// plays, going by their names.
        /// </summary>
        public void GiftBackBtn_NoSoundHover()
        {
            _giftBackBtn.PostStateMachineEvent("noSoundHover");
        }
        public void GiftBackBtn_YesSoundHover()
        {
            _giftBackBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void GiftBackBtn_Up()
        {
            _giftBackBtn.PostStateMachineEvent("up");
        }
        public void CollectBtn_NoSoundHover()
        {
            _collectBtn.PostStateMachineEvent("noSoundHover");
        }
        public void CollectBtn_YesSoundHover()
        {
            _collectBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void CollectBtn_Up()
        {
            _collectBtn.PostStateMachineEvent("up");
        }
        public void CollectAndGiftBackBtn_NoSoundHover()
        {
            _collectAndGiftBackBtn.PostStateMachineEvent("noSoundHover");
        }
        public void CollectAndGiftBackBtn_YesSoundHover()
        {
            _collectAndGiftBackBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void CollectAndGiftBackBtn_Up()
        {
            _collectAndGiftBackBtn.PostStateMachineEvent("up");
        }
        public void CollectLeftBtn_NoSoundHover()
        {
            _collectLeftBtn.PostStateMachineEvent("noSoundHover");
        }
        public void CollectLeftBtn_YesSoundHover()
        {
            _collectLeftBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void CollectLeftBtn_Up()
        {
            _collectLeftBtn.PostStateMachineEvent("up");
        }
        public void InviteFriendBtn_NoSoundHover()
        {
            _inviteFriendBtn.PostStateMachineEvent("noSoundHover");
        }
        public void InviteFriendBtn_YesSoundHover()
        {
            _inviteFriendBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void InviteFriendBtn_Up()
        {
            _inviteFriendBtn.PostStateMachineEvent("up");
        }
        public void NoThanksBtn_NoSoundHover()
        {
            _noThanksBtn.PostStateMachineEvent("noSoundHover");
        }
        public void NoThanksBtn_YesSoundHover()
        {
            _noThanksBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void NoThanksBtn_Up()
        {
            _noThanksBtn.PostStateMachineEvent("up");
        }
        public void YellowCollectAndGiftBackBtn_NoSoundHover()
        {
            _yellowCollectAndGiftBackBtn.PostStateMachineEvent("noSoundHover");
        }
        public void YellowCollectAndGiftBackBtn_YesSoundHover()
        {
            _yellowCollectAndGiftBackBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void YellowCollectAndGiftBackBtn_Up()
        {
            _yellowCollectAndGiftBackBtn.PostStateMachineEvent("up");
        }
        public void YellowCollectBtn_NoSoundHover()
        {
            _yellowCollectBtn.PostStateMachineEvent("noSoundHover");
        }
        public void YellowCollectBtn_YesSoundHover()
        {
            _yellowCollectBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void YellowCollectBtn_Up()
        {
            _yellowCollectBtn.PostStateMachineEvent("up");
        }
        /// <summary>
        /// Switches the gift label container between one-line and multiline layouts; SetBonusData
        /// posts the multiline event when the trimmed message wraps.
        /// </summary>
        public void GiftLabelContainer_ShowOneLine()
        {
            _giftLabelContainer.PostStateMachineEvent("showOneLine");
        }
        public void GiftLabelContainer_ShowMultiline()
        {
            _giftLabelContainer.PostStateMachineEvent("showMultiline");
        }
        /// <summary>
        /// Chooses between one and two lines for the tournament prize label, matching whether a
        /// coin value is shown.
        /// </summary>
        public void TournamaniaLabelContainer_ShowOneLine()
        {
            _tournamaniaLabelContainer.PostStateMachineEvent("showOneLine");
        }
        public void TournamaniaLabelContainer_ShowTwoLines()
        {
            _tournamaniaLabelContainer.PostStateMachineEvent("showTwoLines");
        }
        public void CollectVideoBtn_NoSoundHover()
        {
            _collectVideoBtn.PostStateMachineEvent("noSoundHover");
        }
        public void CollectVideoBtn_YesSoundHover()
        {
            _collectVideoBtn.PostStateMachineEvent("yesSoundHover");
        }
        public void CollectVideoBtn_Up()
        {
            _collectVideoBtn.PostStateMachineEvent("up");
        }
        /// <summary>
        /// The default event is also posted by HideAllAvaIcons, so every row starts with the
        /// cashback icon reset before a cashback setter picks a specific state.
        /// </summary>
        public void CashbackIcon_Default()
        {
            _cashbackIcon.PostStateMachineEvent("default");
        }
        public void CashbackIcon_ShowPaybackBasic()
        {
            _cashbackIcon.PostStateMachineEvent("ShowPaybackBasic");
        }
        public void CashbackIcon_ShowPaybackPlus()
        {
            _cashbackIcon.PostStateMachineEvent("ShowPaybackPlus");
        }
        public void CashbackIcon_ShowPaybackDeluxe()
        {
            _cashbackIcon.PostStateMachineEvent("ShowPaybackDeluxe");
        }
        public void CashbackIcon_ShowCashbackRegular()
        {
            _cashbackIcon.PostStateMachineEvent("ShowCashbackRegular");
        }
        public void CashbackIcon_ShowCashbackPrasInClub()
        {
            _cashbackIcon.PostStateMachineEvent("ShowCashbackPrasInClub");
        }
        public void CashbackIcon_ShowCashbackPras()
        {
            _cashbackIcon.PostStateMachineEvent("ShowCashbackPras");
        }
        /// <summary>
        /// Show and hide events for the golden, lotto premium, clan, trivia and bingo icons; some
        /// use "Show" and others "show", and each must match its scene's state names exactly.
        /// </summary>
        public void GoldenBonusIcon_Hide()
        {
            _goldenBonusIcon.PostStateMachineEvent("hide");
        }
        public void GoldenBonusIcon_Show()
        {
            _goldenBonusIcon.PostStateMachineEvent("Show");
        }
        public void LottoBonusPremium_Hide()
        {
            _lottoBonusPremium.PostStateMachineEvent("hide");
        }
        public void LottoBonusPremium_Show()
        {
            _lottoBonusPremium.PostStateMachineEvent("show");
        }
        public void ClanIndication_HideIndication()
        {
            _clanIndication.PostStateMachineEvent("hideIndication");
        }
        public void ClanIndication_ShowIndication()
        {
            _clanIndication.PostStateMachineEvent("showIndication");
        }
        public void TriviaManiaIcon_Hide()
        {
            _triviaManiaIcon.PostStateMachineEvent("hide");
        }
        public void TriviaManiaIcon_Show()
        {
            _triviaManiaIcon.PostStateMachineEvent("Show");
        }
        public void SCBingoIcon_Hide()
        {
            _sCBingoIcon.PostStateMachineEvent("hide");
        }
        public void SCBingoIcon_Show()
        {
            _sCBingoIcon.PostStateMachineEvent("Show");
        }
        public void RafflesIndication_Default()
        {
            _rafflesIndication.PostStateMachineEvent("default");
        }
        public void RafflesIndication_ShowRaffles()
        {
            _rafflesIndication.PostStateMachineEvent("ShowRaffles");
        }
        /// <summary>
        /// Prize icon states for the tournament row; SetContestPrizeData picks coins, ace or
        /// default according to the SKU and amount.
        /// </summary>
        public void TournamaniaPrizeIcon_Hide()
        {
            _tournamaniaPrizeIcon.PostStateMachineEvent("hide");
        }
        public void TournamaniaPrizeIcon_Default()
        {
            _tournamaniaPrizeIcon.PostStateMachineEvent("default");
        }
        public void TournamaniaPrizeIcon_Ace()
        {
            _tournamaniaPrizeIcon.PostStateMachineEvent("ace");
        }
        public void TournamaniaPrizeIcon_Coins()
        {
            _tournamaniaPrizeIcon.PostStateMachineEvent("coins");
        }
        public void TournamaniaPrizeIcon_AceCoins()
        {
            _tournamaniaPrizeIcon.PostStateMachineEvent("aceCoins");
        }

        /// <summary>
        /// Finds nodes by id; children are searched inside their parent node, so each parent must
        /// be assigned before its children. Every button's label shares the id BtnName, so it is
        /// found inside that button.
        /// </summary>
        protected override void InitializeComponents()
        {
            _promotion = _sceneObject.FindById<ControlNode>("Promotion");
            _slotoBattlesAva = _sceneObject.FindById<ControlNode>("SlotoBattlesAva");
            _compensationAva = _sceneObject.FindById<ControlNode>("CompensationAva");
            _dailyChallengesAva = _sceneObject.FindById<ControlNode>("DailyChallengesAva");
            _auctionAva = _sceneObject.FindById<ControlNode>("AuctionAva");
            _gemsGiftAva = _sceneObject.FindById<ControlNode>("GemsGiftAva");
            _gameManiaAva = _sceneObject.FindById<ControlNode>("GameManiaAva");
            _bonusManiaAva = _sceneObject.FindById<ControlNode>("BonusManiaAva");
            _bonusManiaRoyalFlip = _sceneObject.FindById<ControlNode>("BonusManiaRoyalFlip");
            _wildCardAva = _sceneObject.FindById<ControlNode>("WildCardAva");
            _pachinkoAva = _sceneObject.FindById<ControlNode>("PachinkoAva");
            _ballinkoHeatAva = _sceneObject.FindById<ControlNode>("BallinkoHeatAva");
            _silverLionTapGameAva = _sceneObject.FindById<ControlNode>("SilverLionTapGameAva");
            _cardPackAva = _sceneObject.FindById<ControlNode>("CardPackAva");
            _promotionAva = _sceneObject.FindById<ControlNode>("PromotionAva");
            _userAva = _sceneObject.FindById<WidgetNode>("UserAva");
            _lucyAva = _sceneObject.FindById<ControlNode>("LucyAva");
            _mole_ava = _sceneObject.FindById<ControlNode>("mole_ava");
            _slotoBoss_ava = _sceneObject.FindById<ControlNode>("SlotoBoss_ava");
            _rubyVsPearl_ava = _sceneObject.FindById<ControlNode>("rubyVsPearl_ava");
            _slotoCash = _sceneObject.FindById<ControlNode>("slotoCash");
            _starDiceBooster = _sceneObject.FindById<ControlNode>("StarDiceBooster");
            _coinsMini = _sceneObject.FindById<ControlNode>("CoinsMini");
            _buttonsContainer = _sceneObject.FindById<ControlNode>("ButtonsContainer");
            _stampCardAva = _sceneObject.FindById<ControlNode>("stampCardAva");
            _cashbackIcon = _sceneObject.FindById<ControlNode>("CashbackIcon");
            _goldenBonusIcon = _sceneObject.FindById<ControlNode>("GoldenBonusIcon");
            _lottoBonusPremium = _sceneObject.FindById<ControlNode>("LottoBonusPremium");
            _clanIndication = _sceneObject.FindById<ControlNode>("ClanIndication");
            _triviaManiaIcon = _sceneObject.FindById<ControlNode>("TriviaManiaIcon");
            _sCBingoIcon = _sceneObject.FindById<ControlNode>("SCBingoIcon");
            _goFourIt = _sceneObject.FindById<ControlNode>("goFourIt");
            _leprechaunAva = _sceneObject.FindById<ControlNode>("LeprechaunAva");
            _rafflesIndication = _sceneObject.FindById<ControlNode>("RafflesIndication");
            _tournamaniaPrizeIcon = _sceneObject.FindById<ControlNode>("TournamaniaPrizeIcon");
            _genericRecoveryBonusIcon = _sceneObject.FindById<ControlNode>("GenericRecoveryBonusIcon");
            // Searched under _userAva rather than the whole scene, so DefaultIcon must be a
            // descendant of UserAva.
            _defaultIcon = _userAva.FindById<ControlNode>("DefaultIcon");
            _giftBackBtn = _buttonsContainer.FindById<ButtonNode>("GiftBackBtn");
            _collectedTxt = _buttonsContainer.FindById<BitmapTextNode>("CollectedTxt");
            _giftLabel = _buttonsContainer.FindById<BitmapTextNode>("GiftLabel");
            _nameText = _buttonsContainer.FindById<TtfTextNode>("NameText");
            _collectBtn = _buttonsContainer.FindById<ButtonNode>("CollectBtn");
            _giftedBackTxt = _buttonsContainer.FindById<BitmapTextNode>("GiftedBackTxt");
            _collectAndGiftBackBtn = _buttonsContainer.FindById<ButtonNode>("CollectAndGiftBackBtn");
            _collectLeftBtn = _buttonsContainer.FindById<ButtonNode>("CollectLeftBtn");
            _inviteFriendBtn = _buttonsContainer.FindById<ButtonNode>("InviteFriendBtn");
            _noThanksBtn = _buttonsContainer.FindById<ButtonNode>("NoThanksBtn");
            _inviteTxt = _buttonsContainer.FindById<BitmapTextNode>("InviteTxt");
            _yellowCollectAndGiftBackBtn = _buttonsContainer.FindById<ButtonNode>("YellowCollectAndGiftBackBtn");
            _yellowCollectBtn = _buttonsContainer.FindById<ButtonNode>("YellowCollectBtn");
            _giftLabelContainer = _buttonsContainer.FindById<ControlNode>("GiftLabelContainer");
            _rafflesValue = _buttonsContainer.FindById<MultilineTtfTextNode>("RafflesValue");
            _rafflesTitle = _buttonsContainer.FindById<TtfTextNode>("RafflesTitle");
            _tournamaniaLabelContainer = _buttonsContainer.FindById<ControlNode>("TournamaniaLabelContainer");
            _collectVideoBtn = _buttonsContainer.FindById<ButtonNode>("CollectVideoBtn");
            _messageTxt = _buttonsContainer.FindById<BitmapTextNode>("MessageTxt");
            // These two labels are searched inside the gift label container, so the container's
            // multiline state affects them together.
            _giftLabelMultiline = _giftLabelContainer.FindById<MultilineBitmapTextNode>("GiftLabelMultiline");
            _nameTextDynamic = _giftLabelContainer.FindById<TtfTextNode>("NameTextDynamic");
            _tournamaniaPrizeTitle = _tournamaniaLabelContainer.FindById<BitmapTextNode>("TournamaniaPrizeTitle");
            _tournamaniaPrizeValue = _tournamaniaLabelContainer.FindById<MultilineBitmapTextNode>("TournamaniaPrizeValue");
            _giftBackBtnBtnName = _giftBackBtn.FindById<BitmapTextNode>("BtnName");
            _collectBtnBtnName = _collectBtn.FindById<BitmapTextNode>("BtnName");
            _collectAndGiftBackBtnBtnName = _collectAndGiftBackBtn.FindById<BitmapTextNode>("BtnName");
            _collectLeftBtnBtnName = _collectLeftBtn.FindById<BitmapTextNode>("BtnName");
            _inviteFriendBtnBtnName = _inviteFriendBtn.FindById<BitmapTextNode>("BtnName");
            _noThanksBtnBtnName = _noThanksBtn.FindById<BitmapTextNode>("BtnName");
            _yellowCollectAndGiftBackBtnBtnName = _yellowCollectAndGiftBackBtn.FindById<BitmapTextNode>("BtnName");
            _yellowCollectBtnBtnName = _yellowCollectBtn.FindById<BitmapTextNode>("BtnName");
            // The base call comes after all lookups, so anything it does already sees the fields
            // assigned.
            base.InitializeComponents();
        }
    }
}

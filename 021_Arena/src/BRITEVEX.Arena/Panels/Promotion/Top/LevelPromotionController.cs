/*
 * Drives the level/XP part of the top panel. It picks the current XP promotion, shows one badge
 * (the active Level Boom booster, the Boost Me appeal or an XP promotion badge) and colours the XP
 * bar. UpdatePromotionsState stores the chosen promotion id in PromotionsState.PromoXp, and
 * ShowPromotionBadges and ChoseXpProgressColor read it back. That is why OnInitialize calls it
 * before any badge is drawn. OnStart subscribes to the Boost Me click, booster collection changes
 * and personal offer completion. OnStop removes those handlers and detaches from the tracked
 * booster. State changes are reported by publishing the shared top panel update event instead of
 * redrawing here.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Boosters.API.Model.Boosters;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.UserInfo;
using SM.Localization.API.PluralText;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Promotions.Contracts.View;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Arena.Panels.UI.TopPanelViews;
using GameState = SYDENOR.Common.GameState;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Features;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
    public class LevelPromotionController : TopPanelUpdatablePromotionControllerBase
    {
        /// <summary>
        /// Supplies the even/odd Double Boom texts and the art that the Level Boom timer's plural
        /// text is resolved from.
        /// </summary>
        protected IStoreBonusContainer BoostersPromotionView => PropertyHolder.Get<IStoreBonusContainer>();

        /// <summary>
        /// Candidates used when IsDoubleXpPromotionActivated is true. They are DoubleXp plus the
        /// two machine-independent promotions, which are exactly the ids that ShowPromotionBadges
        /// has cases for.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1332:FieldNamesMustBeginWithLowerCaseLetter",
            Justification = "Outside project")]
        private static readonly GamePromotion[] AllXpPromos =
        {
#pragma warning disable RCS1001 // Add braces (when expression spans over multiple lines).
            GamePromotion.DoubleXp,
            GamePromotion.TwiceBoom,
            GamePromotion.LevelUpByMachine
#pragma warning restore RCS1001 // Add braces (when expression spans over multiple lines).
        };

        /// <summary>
        /// Candidates used when Double XP does not apply here. Leaving DoubleXp out means PromoXp
        /// can never hold it in that case.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1332:FieldNamesMustBeginWithLowerCaseLetter",
            Justification = "Outside project")]
        private static readonly GamePromotion[] MachinesIndependentXpPromos =
        {
#pragma warning disable RCS1001 // Add braces (when expression spans over multiple lines).
            GamePromotion.TwiceBoom,
            GamePromotion.LevelUpByMachine
#pragma warning restore RCS1001 // Add braces (when expression spans over multiple lines).
        };

        private readonly IUserInfoProvider _userInfoProvider;
        private readonly IBoostersService _boostersService;
        private readonly BoostersSettings _boostersSettings;
        private readonly ICommandFactory _commandFactory;
        private readonly IGamerSettings _gamerSettings;
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly IPluralTextResolver _textResolver;

        /// <summary>
        /// True when Double XP is enabled and either lists no machines (it applies everywhere) or
        /// the panel is not in the lobby and the last opened game is listed. Because &amp;&amp;
        /// binds tighter than ||, the lobby check only guards the machine list. Example: machines =
        /// [12, 40] and LastOpenGameId 40 gives true inside a game but false in the lobby.
        /// </summary>
        private bool IsDoubleXpPromotionActivated =>
            Promotions.IsEnabled(GamePromotion.DoubleXp) &&
            (Promotions.Get(GamePromotion.DoubleXp).GetData<MultiplyXpData>().machines.IsNullOrEmpty() ||
             PanelApplicationState != GameState.ApplicationState.InLobby && Promotions
                 .Get(GamePromotion.DoubleXp)
                 .GetData<MultiplyXpData>()
                 .machines.Contains(_gamerSettings.LastOpenGameId.Value));

        /// <summary>
        /// The Level Boom booster whose TimerElapsed and Finished events are currently handled. It
        /// is kept so those handlers can be removed before resubscribing and in OnStop.
        /// </summary>
        private BoosterBase _activeBooster;

        public LevelPromotionController(RenvatraAnalytics analytics, GameSession gameSession,
            IUserInfoProvider userInfoProvider, IBoostersService boostersService, BoostersSettings boostersSettings,
            ICommandFactory commandFactory, IGamerSettings gamerSettings, IEventBusPublisher eventBusPublisher,
            IPluralTextResolver textResolver) : base(analytics, gameSession)
        {
            _userInfoProvider = userInfoProvider;
            _boostersService = boostersService;
            _boostersSettings = boostersSettings;
            _commandFactory = commandFactory;
            _gamerSettings = gamerSettings;
            _eventBusPublisher = eventBusPublisher;
            _textResolver = textResolver;
        }

        private ILevelPromotionView LevelPromotionView
            => PropertyHolder.Get<ILevelPromotionView>();

        private IXpPromotionView XpPromotionView
            => PropertyHolder.Get<IXpPromotionView>();

        private ISalePromotionView SalePromotionView
            => PropertyHolder.Get<ISalePromotionView>();

        protected override void OnInitialize()
        {
            base.OnInitialize();

            UpdatePromotionsState();
        }

        /// <summary>
        /// Chooses from the full or the reduced candidate list and stores the result's id, or 0
        /// when neither lookup finds an enabled promotion.
        /// </summary>
        protected override void UpdatePromotionsState()
        {
            var promotion = IsDoubleXpPromotionActivated
                ? GetTopPriorityXpPromo(AllXpPromos)
                : GetTopPriorityXpPromo(MachinesIndependentXpPromos);

            PromotionsState.PromoXp = promotion?.Id ?? 0;
        }

        /// <summary>
        /// While a Level Boom booster runs, the lookup that ignores UI indication is used;
        /// otherwise the lobby-first lookup is used.
        /// </summary>
        private PromotionModel GetTopPriorityXpPromo(GamePromotion[] promotionsList)
        {
            if (!_boostersService.IsLevelBoomActive)
            {
                return Promotions.GetLobbyFirstEnabled(promotionsList);
            }

            return Promotions.GetFirstEnabledIgnoringUiIndication(promotionsList);
        }

        private Promotions.Repository.PromotionsRepository Promotions => _gameSession.Promotions;

        /// <summary>
        /// Each subscription here has a matching removal in OnStop.
        /// </summary>
        protected override void OnStart()
        {
            LevelPromotionView.LevelBoomBoostMeClicked += OnBoostMeClicked;
            _boostersService.Boosters.ItemsChanged += BoostersServiceOnBoostersChanged;
            SalePromotionView.PersonalOfferCompleted += DispatchUpdate;
        }

        protected override void OnStop()
        {
            base.OnStop();

            LevelPromotionView.LevelBoomBoostMeClicked -= OnBoostMeClicked;
            _boostersService.Boosters.ItemsChanged -= BoostersServiceOnBoostersChanged;
            SalePromotionView.PersonalOfferCompleted -= DispatchUpdate;
            UnsubscribeActiveBooster();
        }

        /// <summary>
        /// Only detaches the handlers; the reference stays so a later call is harmless.
        /// </summary>
        private void UnsubscribeActiveBooster()
        {
            if (_activeBooster != null)
            {
                _activeBooster.TimerElapsed -= ActiveBoosterOnTimerElapsed;
                _activeBooster.Finished -= ActiveBoosterOnFinished;
            }
        }

        public override bool IsEnabled => true;

        /// <summary>
        /// Clears all level badges first, then shows exactly one by precedence: Level Boom, then
        /// Boost Me, then the XP promotion. It returns whether a badge was shown.
        /// </summary>
        public override bool ShowPromoBadges()
        {
            ResetPromoIndication();

            if (_boostersService.IsLevelBoomActive)
            {
                return ShowLevelBoomBadges();
            }

            if (CanShowBoostMe())
            {
                return ShowLevelBoomBoostMeBadge();
            }

            return ShowPromotionBadges();
        }

        /// <summary>
        /// The bar colour is set on every call. The Boost Me star uses the same condition as the
        /// Boost Me badge.
        /// </summary>
        public override void ShowPromoIndication()
        {
            ChoseXpProgressColor();

            if (CanShowBoostMe())
            {
                ShowLevelBoomBoostMeStar();
            }
        }

        public override void ResetPromoIndication()
        {
            HidePromoIndication();
        }

        public override void HidePromoIndication()
        {
            ResetLevelPromoBadgeStates();
            ResetLevelPromoStates();
        }

        /// <summary>
        /// Returns false when PromoXp is not enabled or is an id outside the three handled cases.
        /// </summary>
        private bool ShowPromotionBadges()
        {
            if (Promotions.IsEnabled(PromotionsState.PromoXp))
            {
                switch (PromotionsState.PromoXp)
                {
                    case GamePromotion.DoubleXp:
                        ShowMultiplyXpBadge();
                        return true;
                    case GamePromotion.TwiceBoom:
                        ShowDoubleBoomBadge();
                        return true;
                    case GamePromotion.LevelUpByMachine:
                        LevelPromotionView.ShowLevelUpBadge();
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Precedence is the VIP variant with its extra percent, then the club variant, then the
        /// plain multiplier. Multipliers below 10 are rounded to one decimal, midpoints away from
        /// zero, and larger ones are floored. Examples: 1.25 gives 1.3, and 12.7 gives 12.
        /// </summary>
        private void ShowMultiplyXpBadge()
        {
            var data = Promotions.Get(GamePromotion.DoubleXp).GetData<MultiplyXpData>();
            if (Promotions.IsEnabled(GamePromotion.DoubleXp, "vip_xp"))
            {
                LevelPromotionView.ShowMultiplyXpVipBadge(data.AdditionalPercents);
                return;
            }

            if (_gameSession.SlotoClubModelRepository.InClub)
            {
                LevelPromotionView.ShowSlotoClubMultiplyXpBadge();
                return;
            }

            var multiplyValue = data.multiplier < 10
                ? Math.Round(data.multiplier, 1, MidpointRounding.AwayFromZero)
                : Math.Floor(data.multiplier);
            LevelPromotionView.ShowMultiplyXpBadge(multiplyValue);
        }

        private void ShowDoubleBoomBadge()
        {
            var data = Promotions.Get(GamePromotion.TwiceBoom).GetData<DoubleBoomData>();
            // The promotion's isEven flag chooses which of the two back texts is shown.
            var promoText = data.isEven ? BoostersPromotionView.PromotionTextBackEven : BoostersPromotionView.PromotionTextBackOdd;
            LevelPromotionView.ShowDoubleBoomBadge(promoText);
        }

        /// <summary>
        /// Also clears IsBoostMe, so the shared state does not report the appeal after it is
        /// hidden.
        /// </summary>
        private void ResetLevelPromoBadgeStates()
        {
            PromotionsState.IsBoostMe = false;
            LevelPromotionView.HideLevelPromoBadge();
            LevelPromotionView.HideLevelBoomBoostMeBadge();
        }

        private void ResetLevelPromoStates()
        {
            LevelPromotionView.HideLevelBoomBoostMeStar();
        }


        /// <summary>
        /// Boost Me is offered only without an active Level Boom, at or above the start level, and
        /// when the level's last digit is configured. Example: start level 20 and digits {7, 9};
        /// level 47 gives 47 % 10 = 7, which qualifies, while level 48 does not.
        /// </summary>
        private bool CanShowBoostMe()
        {
            return !_boostersService.IsLevelBoomActive &&
                   _userInfoProvider.UserLevel >= _boostersSettings.LevelBoomShowBoostMeStartLevel &&
                   _boostersSettings.LevelBoomShowBoostMeLevelLastDigit.Contains(
                       _userInfoProvider.UserLevel % 10);
        }

        /// <summary>
        /// IsBoostMe records in the shared state that the appeal badge is the one shown.
        /// </summary>
        private bool ShowLevelBoomBoostMeBadge()
        {
            PromotionsState.IsBoostMe = true;
            LevelPromotionView.ShowLevelBoomBoostMeBadge();
            return true;
        }

        private void ShowLevelBoomBoostMeStar()
        {
            LevelPromotionView.ShowLevelBoomBoostMeStar();
        }

        /// <summary>
        /// Used once Level Boom becomes active, so the appeal badge and star disappear without
        /// waiting for the next redraw.
        /// </summary>
        private void HideLevelBoomBoostMe()
        {
            PromotionsState.IsBoostMe = false;
            LevelPromotionView.HideLevelBoomBoostMeBadge();
            LevelPromotionView.HideLevelBoomBoostMeStar();
        }

        /// <summary>
        /// ShowPromoBadges can call this repeatedly. Detaching from the previous booster first
        /// keeps handlers from stacking on the same booster.
        /// </summary>
        private bool ShowLevelBoomBadges()
        {
            UnsubscribeActiveBooster();
            _activeBooster = _boostersService.Boosters.Get<LevelBoomBooster>();
            LevelPromotionView.ShowLevelBoomBadge();
            _activeBooster.TimerElapsed += ActiveBoosterOnTimerElapsed;
            _activeBooster.Finished += ActiveBoosterOnFinished;
            return true;
        }

        /// <summary>
        /// Detaches itself, then asks for a redraw so the panel can fall back to another badge.
        /// </summary>
        private void ActiveBoosterOnFinished()
        {
            _activeBooster.TimerElapsed -= ActiveBoosterOnTimerElapsed;
            _activeBooster.Finished -= ActiveBoosterOnFinished;
            DispatchUpdate();
        }

        /// <summary>
        /// Resolves the plural day text from the view's art on each tick and pushes the booster's
        /// formatted remaining time into the badge.
        /// </summary>
        private void ActiveBoosterOnTimerElapsed()
        {
            var localizationService = _textResolver.InitFromArt(BoostersPromotionView.LevelPromo,
                                      "levelBlastYoursForDays_day_{0}");
            var timerValue = _activeBooster.GetRemainingTimeWithIncrement(localizationService);
            LevelPromotionView.UpdateLevelBoomBadge(timerValue);
        }

        /// <summary>
        /// Requests a redraw. If the change made Level Boom active, it also hides the Boost Me
        /// appeal right away.
        /// </summary>
        private void BoostersServiceOnBoostersChanged()
        {
            DispatchUpdate();
            if (_boostersService.IsLevelBoomActive)
            {
                HideLevelBoomBoostMe();
            }
        }

        /// <summary>
        /// Event handler that awaits the payment page command without returning its task.
        /// </summary>
        private async void OnBoostMeClicked()
        {
            await OpenBoostersPaymentPage();
        }

        /// <summary>
        /// Opens the main payment tab with LevelBoostAppeal as the transaction source and an empty
        /// final argument.
        /// </summary>
        private Task OpenBoostersPaymentPage()
        {
            return _commandFactory.Get<IOpenPaymentPageCommand>()
                .Execute(this, TransactionSourceType.LevelBoostAppeal, PaymentPageTabs.Main,
                    string.Empty);
        }

        /// <summary>
        /// Precedence is gold while Level Boom is active, blue when no XP promotion is selected,
        /// and violet otherwise.
        /// </summary>
        private void ChoseXpProgressColor()
        {
            if (_boostersService.IsLevelBoomActive)
            {
                XpPromotionView.SetXpProgressColor(XpProgressColor.Gold);
                return;
            }

            if (PromotionsState.PromoXp.Equals(GamePromotion.None))
            {
                XpPromotionView.SetXpProgressColor(XpProgressColor.Blue);
                return;
            }

            XpPromotionView.SetXpProgressColor(XpProgressColor.Violet);
        }

        /// <summary>
        /// Publishes the shared top panel update event; subscribers elsewhere decide how to redraw.
        /// </summary>
        private void DispatchUpdate()
        {
            _eventBusPublisher.PublishSimple("TopPanelPromotionEvents",
                "TopPanelPromotionEvents.Update");
        }
    }
}

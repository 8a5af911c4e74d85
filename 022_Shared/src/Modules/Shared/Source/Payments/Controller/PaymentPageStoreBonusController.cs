/*
 * Adds a daily store bonus area to a payment page popup and handles collecting that bonus.
 * OnInitialize builds the bonus area, the coins animation and the collect-click handler, but only
 * when the "daily_store_bonus" bonus is available and the "store_bonus" assets are present;
 * otherwise it only requests those assets. OnStart reads the bonus, shows its amount, with a promo
 * multiplier when that promotion is enabled, and may show a one-time tutorial intro, saving the
 * tutorial state afterwards. A collect click calls the bonus service inside a locked view context
 * with retry and error-popup strategies, then updates the balance, removes the bonus and plays an
 * animation or shows the collected state.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using Core;
using Core.Utils;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Bonuses.API.Models.StoreBonus;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.CommonViews.Contracts.Parameters;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.Promotions.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.API.Settings;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.StoreBonus.Models;
using BRITEVEX.Shared.StoreBonus.View;
using BRITEVEX.TextResources;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class PaymentPageStoreBonusController : UIControllerBase
    {
        protected readonly IPaymentPageStoreBonus Popup;
        /// <summary>
        /// Assigned only in CreateAndAddStoreBonusArea, so it stays null unless resources were
        /// integrated; OnStart checks _isResourcesIntegrated before using it.
        /// </summary>
        protected IPaymentPageStoreBonusArea CollectStoreBonusArea;

        private readonly GameSession _gameSession;
        private readonly SettingsApi _settingsApi;
        private readonly IUserBonusService _userBonusService;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly InvisibleOverlayFactory _invisibleOverlayFactory;
        private readonly BalanceIndicationSettings _balanceIndicationSettings;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly ICommandFactory _commandFactory;
        protected readonly RenvatraAnalytics Analytics;
        /// <summary>
        /// Starts with an empty delegate so the call at the end of OnStart works even with no
        /// subscribers.
        /// </summary>
        public event Action StoreBonusTutorialFinished = () => {};

        private StoreBonusCoinsAnimation _coinsAnimation;
        /// <summary>
        /// Loaded in OnStart; the collect handler later sends its bonusId and bonusType to the
        /// service and removes it by the same pair.
        /// </summary>
        private UserBonus<StoreBonusInfo> _storeBonus;
        /// <summary>
        /// Set once the bonus UI has been built; it stops a second integration and lets OnStart
        /// show the bonus.
        /// </summary>
        private bool _isResourcesIntegrated;
		
        public PaymentPageStoreBonusController(
			IPaymentPageStoreBonus popup, 
            IExecutionStrategies executionStrategies, 
            UIFactory uiFactory, 
            GameSession gameSession,
            InvisibleOverlayFactory invisibleOverlayFactory,
            SettingsApi settingsApi,
            RenvatraAnalytics analytics,
            IUserBonusService userBonusService,
            IOverlayFactory overlayFactory, 
            BalanceIndicationSettings balanceIndicationSettings,
            IRemoteAssetsHandler assetsHandler, 
            ICommandFactory commandFactory) 
			: base(uiFactory, overlayFactory)
        {
            _userBonusService = userBonusService;
            _balanceIndicationSettings = balanceIndicationSettings;
            _executionStrategies = executionStrategies;
            _gameSession = gameSession;
            _invisibleOverlayFactory = invisibleOverlayFactory;
            _assetsHandler = assetsHandler;
            _settingsApi = settingsApi;
            _commandFactory = commandFactory;
            Popup = popup;
            Analytics = analytics;
        }

        protected override void OnInitialize()
        {
            // Integration runs here so that the flag and the bonus area are ready before OnStart
            // reads them.
            IntegrateResources();
        }

        protected override void OnDispose() { }

        /// <summary>
        /// The method is async void, so whoever calls it does not wait for the tutorial flow to
        /// finish.
        /// </summary>
        protected override async void OnStart()
        {
            // FirstOrDefault yields null when no "daily_store_bonus" entry exists;
            // CanShowStoreBonus then rejects it.
            _storeBonus = _userBonusService
                .GetBonusesInfo<StoreBonusInfo>("daily_store_bonus").FirstOrDefault();
            
            if (_isResourcesIntegrated && CanShowStoreBonus(_storeBonus))
            {
                // Promotions may be null, so the null check has to come before IsEnabled.
                if (_gameSession.Promotions != null && _gameSession.Promotions.IsEnabled(GamePromotion.StoreBonus))
                {
                    var promoData = _gameSession.Promotions.Get(GamePromotion.StoreBonus).GetData<StoreBonusPromoData>();
                    CollectStoreBonusArea.ShowStoreBonusWithPromo(_storeBonus.bonusInfo.amount, promoData.multiplier);
                }
                else
                {
                    CollectStoreBonusArea.ShowStoreBonus(_storeBonus.bonusInfo.amount);
                }
                
                // An AppException while reading the state is swallowed and treated as NotShown, so
                // a failed read leads to the intro being shown.
                var storeBonusTutorialState = await Exec.AsyncBlock(_settingsApi.GetTutorialState)
                    .With(func => _executionStrategies.IgnoreException<AppException, StoreBonusTutorialStates>(func,
                        StoreBonusTutorialStates.NotShown))
                    .Build();

                if (ValidateTutorialPredicate(storeBonusTutorialState))
                {
                    await ShowIntro();

                    // The intro is awaited and can outlast the controller, so the state is saved
                    // only while it is still alive; a failed save is ignored, which leaves the
                    // state unchanged for the next start.
                    if (IsControllerAlive)
                    {
                        await Exec.AsyncBlock(() => _settingsApi.UpdateTutorialState(StoreBonusTutorialStates.PPStepShown))
                            .With(func => _executionStrategies.IgnoreException<AppException>(func))
                            .Build();
                    }
                }
            }
            
            // Raised on every normal completion, including when the bonus is not shown or the
            // intro is skipped.
            StoreBonusTutorialFinished();
        }

        /// <summary>
        /// By default only a NotShown state shows the intro; subclasses can override this to accept
        /// other states.
        /// </summary>
        protected virtual bool ValidateTutorialPredicate(StoreBonusTutorialStates introState)
        {
            return introState == StoreBonusTutorialStates.NotShown;
        }

        /// <summary>
        /// When the assets are missing it only requests them and leaves the flag false, so OnStart
        /// shows nothing on this run.
        /// </summary>
        private void IntegrateResources()
        {
            if (_isResourcesIntegrated || !_userBonusService.IsBonusAvailable("daily_store_bonus"))
            {
                return;
            }

            if (_assetsHandler.IsAssetsAvailable("store_bonus"))
            {
                CreateAndInitializeIntegratedResources();

                _isResourcesIntegrated = true;
            }
            else
            {
                _assetsHandler.RequestResources("store_bonus");
            }
        }

        /// <summary>
        /// The area has to exist before the click subscription, because CollectStoreBonusArea is
        /// dereferenced there.
        /// </summary>
        protected virtual void CreateAndInitializeIntegratedResources()
        {
            CreateAndAddStoreBonusArea();

            _coinsAnimation = CreateCoinsAnimation();
            Popup.AddCoinsAnim(_coinsAnimation);
            
            CollectStoreBonusArea.CollectStoreBonusClicked += OnCollectStoreBonusBtnClicked;
        }

        /// <summary>
        /// Overrides must assign CollectStoreBonusArea, because OnStart, ShowIntro and the collect
        /// handler all use it.
        /// </summary>
        protected virtual void CreateAndAddStoreBonusArea()
        {
            var storeBonusButtonArea = UIFactory.CreateAndInitialize<StoreBonusButtonArea>();
            Popup.AddStoreBonus(storeBonusButtonArea);
            CollectStoreBonusArea = storeBonusButtonArea;
        }
        
        /// <summary>
        /// Requires a bonus, its info and IsActive all to be present; for example, an inactive
        /// bonus hides the whole area.
        /// </summary>
        private static bool CanShowStoreBonus(UserBonus<StoreBonusInfo> bonusInfo)
        {
            return bonusInfo != null && bonusInfo.bonusInfo != null && bonusInfo.bonusInfo.IsActive;
        }

        protected override void OnStop() { }
        
        /// <summary>
        /// When popup creation completes, the intro is shown as a tutorial anchored to the collect
        /// button. A collect click hides it through HideAll, and that handler is removed after the
        /// popup closes so later clicks no longer reach it.
        /// </summary>
        public async Task ShowIntro()
        {
            var popupResult = await this.Create<PaymentPageStoreBonusIntro>(OverlayFactory,
                () => UIFactory.CreateAndInitialize<PaymentPageStoreBonusIntro>());

            if (popupResult.IsCompleted)
            {
                var popup = popupResult.Result;
                CollectStoreBonusArea.CollectStoreBonusClicked += popup.HideAll;

                await this.ShowPopup(popup.AsTutorial(CollectStoreBonusArea.CollectButton));
                
                CollectStoreBonusArea.CollectStoreBonusClicked -= popup.HideAll;
            }
        }
        
        private async void OnCollectStoreBonusBtnClicked()
        {
            CollectUserBonusResponse<StoreBonusInfo> result;

            // The overlay and the view-context lock cover the whole request, so the user cannot
            // act on the page while it runs.
            using (OverlayFactory.Show(ViewContext))
            {
                using (var lockedContext = await ViewContext.Lock())
                {
                    // Strategies wrap the call: no-internet retry with a popup; an
                    // already-collected error shows AlreadyCollectedPopup; any other
                    // ApiResponseException opens contact support with the could-not-be-collected
                    // text; recoverable exceptions open contact support.
                    var collectFunc = Exec.AsyncBlock(() =>
                        _userBonusService.Collect<StoreBonusInfo>(_storeBonus.bonusId, _storeBonus.bonusType))
                        .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, lockedContext))
                        .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, CollectUserBonusResponse<StoreBonusInfo>>(
                            func,
                            async () =>
                            {
                                await lockedContext.Show(UIFactory.CreateAndInitialize<AlreadyCollectedPopup>());
                            },
                            ex => IsAlreadyCollected(ex.ErrorCode)))
                        .With(func => _executionStrategies.ExecuteOnException<ApiResponseException,
                            CollectUserBonusResponse<StoreBonusInfo>>(func, async () =>
                            {
                                await _commandFactory.Get<ContactSupportCommand>()
                                    .Execute(this, new PopupTextDescriptor(AppResources.Popups_title_SorryEMark,
                                        AppResources.Popups_line_GiftCouldNotBeCollected, AppResources.Popups_btnName_Ok), lockedContext);
                            }, 
                            ex => !IsAlreadyCollected(ex.ErrorCode)))
                        .With(func => _executionStrategies.ExecuteOnRecoverableException(func, () => 
                            _commandFactory.Get<ContactSupportCommand>().Execute(lockedContext)))
                        .Build();

                    result = await collectFunc;
                }
            }

            // The invisible overlay is held while the result is applied and the animations run.
            using (_invisibleOverlayFactory.Show(ViewContext))
            {
                // A null result skips the balance update and bonus removal and just shows the
                // collected state.
                if (result != null)
                {
                    LogStoreBonusCollected();
                    
                    // The balance is set to the server's returned total rather than increased by
                    // the bonus amount.
                    _gameSession.Balance.SetRealBalance(result.balance);
                    _userBonusService.RemoveBonus(_storeBonus.bonusType, _storeBonus.bonusId);

                    // The coins animation runs only when balance indication is enabled for the
                    // payment popup screen.
                    if (_balanceIndicationSettings.IsEnabled(BalanceIndicationScreen.PaymentPopup))
                    {
                        await CollectStoreBonusArea.StartCollectStoreBonusAnimation(_coinsAnimation);
                    }
                    else
                    {
                        CollectStoreBonusArea.ShowCollectedState();
                    }
                }
                else
                {
                    CollectStoreBonusArea.ShowCollectedState();
                }

                // Runs after both branches, once the bonus area has finished updating.
                await Popup.AnimateGetMoreBtn();
            }
        }

        protected virtual void LogStoreBonusCollected()
        {
            // The event is tagged with the "transaction" funnel; subclasses can override the
            // logging.
            Analytics.LogEvent(Analytics
                .CreateEventBuilder(PaymentTrackingEvents.PaymentPageUserActionCollectStoreBonusEvent())
                .ApplyFunnel("transaction")
                .Build());
        }

        private static bool IsAlreadyCollected(long errorCode)
        {
            // The decision is left to ServerErrorRegistry; both exception filters above use this
            // to split the already-collected case from other API errors.
            return ServerErrorRegistry.IsBonusAlreadyCollectedError(errorCode);
        }

        protected virtual StoreBonusCoinsAnimation CreateCoinsAnimation()
        {
            // Subclasses can override this to supply a different coins animation; the result is
            // handed to Popup and later to the collect animation.
            var coinsAnimation = UIFactory.Create<StoreBonusCoinsAnimation, MultiSceneResourceAttribute>(true,
                CoinsAnimType.Default);

            return coinsAnimation;
        }
    }
}

/*
 * Runs the drinks-on-us bonus minigame as a UI controller that completes with no value. OnStart
 * picks one of two flows. The regular flow downloads the preloader assets, shows a preloader while
 * polling for the bonus, then loads the cocktail assets. The restore flow takes a bonus passed in
 * Parameters and loads its assets directly. Both build a presenter and view through
 * CreateDrinksOnUsScene, then StartCommon wires the shaker and collect events and shows the view.
 * Shaker clicks fetch spin results and step through won cocktails until game over, while collect
 * claims the reward, animates the balance and can start sharing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiCommunication.Exceptions;
using Core.Utils;
using JetBrains.Annotations;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Extensions;
using SYDENOR.Common.Factory;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Model;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.DrinksOnUs;
using BRITEVEX.CommonViews.Contracts.Parameters;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.Shared.DrinksOnUs.Facade;
using BRITEVEX.Shared.DrinksOnUs.Model;
using BRITEVEX.Shared.DrinksOnUs.Views;
using BRITEVEX.Shared.DrinksOnUs.Views.Old;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Sharing.API;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.TextResources;
using BRITEVEX.UserBonuses.API.Extension;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using XLog;

namespace BRITEVEX.Shared.DrinksOnUs
{
    /// <summary>
    /// Ends itself through CloseBonus with Evtero.Unit.Nothing. The same command factory it exposes
    /// to ICommandFactoryAware is used by ShowErrorPopup to run ContactSupportCommand.
    /// </summary>
    public class DrinksOnUsController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase, ICommandFactoryAware
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("DrinksOnUsController");
        /// <summary>
        /// Delegate for creating the controller from Parameters and a service. The other
        /// constructor dependencies are not part of its signature.
        /// </summary>
        public delegate DrinksOnUsController Factory(Parameters parameters, IDrinkOnUsService service);

        /// <summary>
        /// Selects the start flow. The parameterless form runs the regular flow with no bonus.
        /// Passing a UserBonus sets IsRestore and makes OnStart replay that bonus.
        /// </summary>
        public class Parameters
        {
            public readonly bool IsRestore;
            public readonly UserBonus BonusToRecovery;

            public Parameters() : this(false, null)
            {
            }

            public Parameters(UserBonus bonusToRecovery) : this(true, bonusToRecovery)
            {
                BonusToRecovery = bonusToRecovery;
            }

            /// <summary>
            /// Both public constructors route through here, so IsRestore and BonusToRecovery are
            /// always set together.
            /// </summary>
            private Parameters(bool isRestore, UserBonus bonusToRecovery)
            {
                IsRestore = isRestore;
                BonusToRecovery = bonusToRecovery;
            }
        }

        [NotNull] private readonly Parameters _parameters;
        [NotNull] private readonly CommandFactory _commandFactory;
        [NotNull] private readonly FadeOverlayFactory _fadeOverlayFactory;
        [NotNull] private readonly IDrinkOnUsService _service;
        [NotNull] private readonly IExecutionStrategies _executionStrategies;
        [NotNull] private readonly IBalanceProvider _balanceProvider;
        [NotNull] private readonly IBalanceUpdater _balanceUpdater;
        [NotNull] private readonly DrinksOnUsBonusService.Factory _drinkOnUsBonusServiceFactory;
        [NotNull] private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
        [NotNull] private readonly GenericCommandProxy _commandProxy;
        [NotNull] private readonly ISharingAvailabilityProvider _sharingAvailabilityProvider;
        [NotNull] private readonly IRemoteAssetsHandler _assetsHandler;
        [NotNull] private readonly IGamerSettings _gamerSettings;
        [NotNull] private readonly IPresenterFactory _presenterFactory;
        [NotNull] private readonly DrinkOnUsSettingsFactory _settingsFactory;

        /// <summary>
        /// Chosen by bonus type. It is set in the constructor for restores, or in StartRegularFlow
        /// once the bonus arrives. It supplies the asset tag, the design switch and the fetch
        /// argument.
        /// </summary>
        [NotNull] private IDrinkOnUsSettings _drinkOnUsSettings;
        /// <summary>
        /// Null until a scene is built. OnStop checks it before unsubscribing.
        /// </summary>
        [CanBeNull] private DrinkOnUsPresenter _presenter;
        
        public DrinksOnUsController(Parameters parameters, 
            IUIFactory uiFactory, 
            IOverlayFactory overlayFactory,
            CommandFactory commandFactory,
            FadeOverlayFactory fadeOverlayFactory,
            IDrinkOnUsService service,
            IExecutionStrategies executionStrategies,
            IBalanceProvider balanceProvider,
            IBalanceUpdater balanceUpdater,
            IRemoteAssetsHandler assetsHandler,
            DrinksOnUsBonusService.Factory drinkOnUsBonusServiceFactory,
            ISocialNetworkProfileProvider socialNetworkProfileProvider,
            GenericCommandProxy commandProxy,
            ISharingAvailabilityProvider sharingAvailabilityProvider,
            IGamerSettings gamerSettings,
            IPresenterFactory presenterFactory,
            DrinkOnUsSettingsFactory settingsFactory) 
            : base(uiFactory, overlayFactory)
        {
            _parameters = parameters;
            _commandFactory = commandFactory;
            _fadeOverlayFactory = fadeOverlayFactory;
            _service = service;
            _executionStrategies = executionStrategies;
            _balanceProvider = balanceProvider;
            _balanceUpdater = balanceUpdater;
            _assetsHandler = assetsHandler;
            _drinkOnUsBonusServiceFactory = drinkOnUsBonusServiceFactory;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
            _commandProxy = commandProxy;
            _sharingAvailabilityProvider = sharingAvailabilityProvider;
            _gamerSettings = gamerSettings;
            _presenterFactory = presenterFactory;
            _settingsFactory = settingsFactory;
            // Only the restore path knows the bonus type up front. StartRestoreFlow reads these
            // settings for its asset tag before doing anything else.
            if (_parameters.BonusToRecovery != null)
            {
                _drinkOnUsSettings = settingsFactory.Create(_parameters.BonusToRecovery.BonusType);
            }
        }

        public ICommandFactory CommandFactory => _commandFactory;

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// The flow keeps running after OnStart returns, and each completion log line runs only
        /// when its awaited flow task finishes.
        /// </summary>
        protected override async void OnStart()
        {
            if (_parameters.IsRestore)
            {
                Log.Info("Recovery flow started");

                await StartRestoreFlow();
            
                Log.Info("Recovery flow completed");
            }
            else
            {
                Log.Info("Regular flow started");
                
                await StartRegularFlow();
            
                Log.Info("Regular flow completed");
            }
        }

        private async Task StartRegularFlow()
        {
            // The view context lock is held for the whole preload stage, so the asset request,
            // fade overlay and preloader all use it. It is released before the sorry popup or the
            // main scene is shown.
            using (var lockedViewContext = await ViewContext.Lock(default(System.Threading.CancellationToken))) 
            {
                // Only the preloader's own assets are fetched first. The result is false when they
                // could not be downloaded.
                var isAssetsDownloaded = await _assetsHandler.RequestAndWait(
                    "cocktail_preloader",
                    StopToken,
                    lockedViewContext,
                    OverlayFactory
                );

                // The controller may have stopped while awaiting, so liveness is checked together
                // with the download result before any UI is built.
                if (!IsControllerAlive || !isAssetsDownloaded)
                {
                    Log.Info($"Cocktail assets weren't downloaded or controller completed. IsAssetsDownloaded: {isAssetsDownloaded}; IsControllerAlive: {IsControllerAlive}");

                    CloseBonus();
                    return;
                }

                // The preloader is built through TaskUtils.Run, then attached to Canvas inside the
                // fade overlay's using scope.
                var preloaderScene = await TaskUtils.Run(
                    () => UIFactory.CreateAndInitialize<DrinksOnUsPreloader>());
                
                using (_fadeOverlayFactory.Show(lockedViewContext))
                {
                    Canvas.AddChild(preloaderScene);

                    try
                    {
                        Log.Info("Preloader started");

                        // The bonus service is created with the preloader's FramePulse and waits
                        // for a drinks-on-us bonus. A cancellation, logged as a polling timeout,
                        // leaves _bonus null.
                        _bonus = await _drinkOnUsBonusServiceFactory
                            .Invoke(preloaderScene.FramePulse)
                            .WaitForDrinksOnUsBonus();
                        
                        Log.Info($"Bonus received. Id: {_bonus?.BonusId}");
                    }
                    catch (OperationCanceledException)
                    {
                        Log.Warn(LogCategory.Feature | LogCategory.Api, "Can not get bonus, polling time is out.");
                    }

                    if (_bonus != null)
                    {
                        // Settings can only be built once the bonus type is known. They provide
                        // the cocktail asset tag requested next.
                        _drinkOnUsSettings = _settingsFactory.Create(_bonus.BonusType);

                        var isCocktailsLoaded = await _assetsHandler.RequestAndWait(_drinkOnUsSettings.AssetTag, StopToken);
                        
                        // Leaving here still disposes the fade overlay and the view lock through
                        // the enclosing using blocks.
                        if (!isCocktailsLoaded || !IsControllerAlive)
                        {
                            CloseBonus();
                        
                            Log.Warn($"Cocktail assets weren't downloaded or controller completed. CocktailsLoaded: {isCocktailsLoaded}; IsControllerAlive: {IsControllerAlive}");
                            return;
                        }
                        
                        _presenter = await TaskUtils.Run(
                            () => CreateDrinksOnUsScene());

                        // The preloader is hidden only after the presenter exists, so the scene is
                        // ready to show once the lock is released.
                        await preloaderScene.Hide();

                        Log.Info($"Preloader hidden");
                    }
                    else
                    {
                        Log.Warn($"Bonus is empty");
                    }
                    
                    // This runs both with and without a bonus, so the preloader is detached before
                    // the lock is released.
                    Canvas.RemoveChild(preloaderScene);
                }
            }

            // With no bonus, a one-button apology popup is shown outside the lock and then the
            // controller completes.
            if (_bonus == null)
            {
                Log.Warn("Bonus is empty sorry popup shown");

                await this.CreateAndShowPopup(() => UIFactory.CreateAndInitialize<SmallGenericPopup>()
                    .WithTwoLinesTitle(AppResources.Popup_DrinksOnUs_title_SorryForTheIncon, AppResources.Popup_DrinksOnUs_WeAreExperiencing)
                    .WithOneButton(AppResources.Popups_btnName_Ok)
                    .WithoutCloseButton());
                
                CloseBonus();
                return;
            }
            
            Log.Info("Start cocktail bonus minigame");

            // From here on, _bonus and _presenter are set, which StartCommon relies on.
            await StartCommon();
        }

        /// <summary>
        /// The restore path skips the preloader and polling. It reuses the passed bonus and the
        /// settings built in the constructor.
        /// </summary>
        private async Task StartRestoreFlow()
        {
            _bonus = _parameters.BonusToRecovery;

            var isAssetsDownloaded = await _assetsHandler.RequestAndWait(_drinkOnUsSettings.AssetTag, StopToken);
            
            if (!isAssetsDownloaded)
            {
                CloseBonus();
                return;
            }

            _presenter = await TaskUtils.Run(
                () => CreateDrinksOnUsScene());

            await StartCommon();
        }

        /// <summary>
        /// Builds the new or old scene according to NewDesignEnabled and wraps it in a
        /// DrinkOnUsPresenter. The presenter is seeded with the share checkbox state. When the
        /// bonus carries DrinksOnUsBonusInfo, it also gets the won and lost cocktails plus
        /// GetCocktailType for mapping ids.
        /// </summary>
        private DrinkOnUsPresenter CreateDrinksOnUsScene()
        {
            IDrinkOnUsView drinkOnUsScene;
            
            if (_drinkOnUsSettings.NewDesignEnabled)
            {
                drinkOnUsScene = UIFactory.CreateAndInitialize<DrinksOnUsScene>();
            }
            else
            {
                drinkOnUsScene = UIFactory.CreateAndInitialize<DrinksOnUsSceneOld>();
            }

            var presenter = _presenterFactory.Create<DrinkOnUsPresenter, IDrinkOnUsView>(drinkOnUsScene);
            
            var drinksOnUsInfo = _bonus.GetBonusInfo<DrinksOnUsBonusInfo>();
            
            presenter.WithShareValueHolder(_gamerSettings.ShareCheckboxStateChecked);
            if (drinksOnUsInfo != null)
            {
                presenter.WithCocktailsInfo(
                    drinksOnUsInfo.wonCocktails, 
                    drinksOnUsInfo.lostCocktails,
                    GetCocktailType
                );
            }

            return presenter;
        }

        /// <summary>
        /// Handlers are attached before the info check. When the bonus has no DrinksOnUsBonusInfo,
        /// the controller completes and the contact-support popup is shown instead of the scene.
        /// </summary>
        private Task StartCommon()
        {
            var drinksOnUsInfo = _bonus.GetBonusInfo<DrinksOnUsBonusInfo>();

            _presenter.ShakerClicked += OnShakerClicked;
            _presenter.CollectClicked += OnCollectClicked;

            if (drinksOnUsInfo == null)
            {
                Log.Error(LogCategory.Feature | LogCategory.Api, $"Wrong GetUserBonuses response");

                CloseBonus();
                return ShowErrorPopup();
            }

            // Shows the presenter's view with an empty showing behavior, bound to StopToken.
            return ViewContext.Show(_presenter.View, StopToken,
                SYDENOR.Common.UI.ViewContext.ShowingBehaviors<AbstractNode>.EmptyShowingBehavior());
        }

        /// <summary>
        /// Detaches both handlers so later clicks do not reach a stopped controller, then disposes
        /// the view. Nothing happens when no presenter was built.
        /// </summary>
        protected override void OnStop()
        {
            if (_presenter != null)
            {
                _presenter.ShakerClicked -= OnShakerClicked;
                _presenter.CollectClicked -= OnCollectClicked;
                _presenter.View.Dispose();    
            }
        }

        protected override void OnDispose()
        {
            
        }

        /// <summary>
        /// Every shaker click calls the service again through the shared strategy pipeline. A null
        /// result, which is what a giving-up strategy returns, completes the controller.
        /// </summary>
        private async Task<UserBonus> GetSpinResponse()
        {
            var response = await ExecuteWithStrategy(() => _service.FetchBonusInfo(_drinkOnUsSettings.NewDesignEnabled));
            
            if (response == null)
            {
                CloseBonus();
                return null;
            }

            return response;
        }

        /// <summary>
        /// Built on the first shaker click from that click's spin response and reused afterwards,
        /// so later responses do not change these lists. Each wrapper records whether an extra
        /// cocktail was already shown.
        /// </summary>
        private Dictionary<CocktailType, List<CoctailInfoWrapper>> _cocktails;
        [CanBeNull] private UserBonus _bonus;

        /// <summary>
        /// Each click reveals the next unshown extra won cocktail through ProcessSpin. Once none
        /// remain, the first regular won cocktail ends the game through GameOver and the handler is
        /// detached. With neither, the spin counts as bad. Example: won cocktails [id 1 extra, id
        /// 3] give ProcessSpin with id 1 on the first click and GameOver with id 3 on the second.
        /// </summary>
        private async void OnShakerClicked(int index)
        {
            var spinResponse = await GetSpinResponse();

            // The fetch may finish after the controller has ended, including when GetSpinResponse
            // completed it itself.
            if (!IsControllerAlive)
            {
                return;
            }

            if (_cocktails == null)
            {
                _cocktails = new Dictionary<CocktailType, List<CoctailInfoWrapper>>
                {
                    {CocktailType.Won, new List<CoctailInfoWrapper>()},
                    {CocktailType.Lose, new List<CoctailInfoWrapper>()}
                };

                spinResponse.GetBonusInfo<DrinksOnUsBonusInfo>().wonCocktails.ToList().ForEach(c => _cocktails[CocktailType.Won].Add(new CoctailInfoWrapper {Cocktail = c}));

                spinResponse.GetBonusInfo<DrinksOnUsBonusInfo>().lostCocktails.ToList().ForEach(c => _cocktails[CocktailType.Lose].Add(new CoctailInfoWrapper {Cocktail = c}));
            }

            // These are lazy queries that are re-evaluated on each use, so setting
            // IsAlreadySelected below changes what toRetake yields on the next click.
            var toRetake = _cocktails[CocktailType.Won]
                .Where(c => c.Cocktail.extraCocktail && !c.IsAlreadySelected);

            var toTake = _cocktails[CocktailType.Won]
                .Where(c => c.Cocktail.extraCocktail == false);

            if (toRetake.ToList().Count > 0)
            {
                var shakerCocktail = toRetake.First();

                var selectedCocktailType = GetCocktailType(shakerCocktail.Cocktail.cocktailId);

                var selectedIndex = shakerCocktail.Cocktail.cocktailId;
                shakerCocktail.IsAlreadySelected = true;

                // Looks the wrapper up again by id, taking the first won entry with that id.
                var selectedCocktail = _cocktails[CocktailType.Won]
                    .Where(c => c.Cocktail.cocktailId == selectedIndex).First();

                _presenter.ProcessSpin(
                    selectedCocktail, 
                    index, 
                    selectedCocktailType, 
                    spinResponse.GetCoinRewardAmount(),
                    _sharingAvailabilityProvider.IsSharingAvailable);
            }
            else if (toTake.ToList().Count > 0)
            {
                var selectedCocktailType = GetCocktailType(toTake.First().Cocktail.cocktailId);
                var selectedIndex = toTake.First().Cocktail.cocktailId;

                var selectedCocktail = _cocktails[CocktailType.Won]
                    .Where(c => c.Cocktail.cocktailId == selectedIndex).First();

                // Detached before GameOver so the finished game cannot be spun again.
                _presenter.ShakerClicked -= OnShakerClicked;

                _presenter.GameOver(
                    _cocktails,
                    selectedCocktail,
                    index,
                    selectedCocktailType,
                    spinResponse.GetCoinRewardAmount(),
                    _sharingAvailabilityProvider.IsSharingAvailable);
            }
            else
            {
                await ProcessBadSpinResponse();
            }
        }

        private async Task ProcessBadSpinResponse()
        {
            Log.Error(LogCategory.Feature | LogCategory.Api, "Wrong Spin response");
            await ShowErrorPopup();
            CloseBonus();
        }

        /// <summary>
        /// Disables cancelling, then collects. A missing response completes at once. A positive
        /// first coin result raises the real balance silently, the balance animation shows the
        /// change, and sharing, if requested, starts only after that animation. A zero or missing
        /// amount skips both but still completes.
        /// </summary>
        private async void OnCollectClicked(bool isShare)
        {
            _presenter.CanCancel = false;

            Log.Info("Collecting bonus");

            var response = await CollectBonus();

            if (response == null)
            {
                Log.Warn("No response for bonus collect");
                
                CloseBonus();
                return;
            }

            // Only the first SKU result is considered, and a null list gives null here.
            var winningResult = response.SkuUnitResults?.FirstOrDefault();

            if (winningResult?.SkuUnit.skuData != null && winningResult.SkuUnit.skuData.amount > 0)
            {
                var winAmount = winningResult.SkuUnit.skuData.amount;
                
                // Example: a real balance of 500 and a winAmount of 100 sets RealBalance to 600,
                // with 100 passed as the delta that the animation later hands to DecreaseDelta.
                _balanceProvider.Balance.SetRealBalanceSilent(_balanceProvider.Balance.RealBalance + winAmount, winAmount);

                _presenter.BalanceIndicationAnimator.RunUpdateBalance += duration =>
                {
                    _balanceUpdater.DecreaseDelta(winAmount, duration);
                };
                await _presenter.BalanceIndicationAnimator.ShowAnim();

                if (isShare)
                {
                    // Sharing needs a live ViewContext and StopToken, so it is skipped if the
                    // controller ended during the animation.
                    if (!IsControllerAlive)
                    {
                        return;
                    }

                    var content = new DrinksOnUsSharing(_socialNetworkProfileProvider.FirstName);
                    // Runs the sharing command through the generic proxy by the string names
                    // given, tagged with the ShareGift registration reminder trigger.
                    await _commandProxy.Execute("SM.Sharing", "Share", new ShareParams(content, ViewContext, StopToken,
                        RegistrationReminderTriggers.ShareGift));
                }
            }
            
            Log.Info("Bonus collected");

            CloseBonus();
        }

        private async Task<CollectUserBonusResponse> CollectBonus()
        {
            // A blocking overlay stays up for the whole collect call, including any retries.
            using (OverlayFactory.Show(ViewContext))
            {
                return await ExecuteWithStrategy(() => _service.Collect());
            }
        }

        /// <summary>
        /// Wraps a service call in three strategies. It retries with a popup when offline, shows
        /// the already-collected popup for an ApiResponseException whose error code matches, and
        /// shows the contact-support popup on recoverable exceptions. Each one yields
        /// default(TResponse) when it gives up, and callers check that result for null.
        /// </summary>
        private Task<TResponse> ExecuteWithStrategy<TResponse>(System.Func<Task<TResponse>> responseFunc)
        {
            return responseFunc.AsyncBlock()
                .With(func => _executionStrategies
                    .RetryIfNoInternetWithPopup(func, ViewContext, default(TResponse), StopToken))
                .With(func => _executionStrategies
                    .ExecuteOnException<ApiResponseException, TResponse>(func,
                        ShowAlreadyCollectedPopup, 
                        ex => ServerErrorRegistry.IsBonusAlreadyCollectedError(ex.ErrorCode),
                        default(TResponse)))
                .With(func => _executionStrategies
                    .ExecuteOnRecoverableException(func, ShowErrorPopup, default(TResponse)))
                .Build();
        }

        private Task ShowAlreadyCollectedPopup()
        {
            Log.Info("Bonus already collected");

            return this.CreateAndShowPopup(() =>
                UIFactory.CreateAndInitialize<AlreadyCollectedPopup>()
                    .AsDrinksOnUs());
        }

        private Task ShowErrorPopup()
        {
            return _commandFactory
                .Get<ContactSupportCommand>()
                .Execute(this);
        }

        /// <summary>
        /// Completes the controller with no result value. It is called on failures and after
        /// collecting.
        /// </summary>
        private void CloseBonus()
        {
            Complete(Evtero.Unit.Nothing);
        }

        /// <summary>
        /// Maps cocktail ids from the bonus data to display types. Ids 1 to 7 each name one
        /// cocktail, and anything else is Unknown. Example: id 3 gives CubaLibre.
        /// </summary>
        private CocktailTypes GetCocktailType(long id)
        {
            switch (id)
            {
                case 1:
                    return CocktailTypes.BloodyMary;
                
                case 2:
                    return CocktailTypes.WhiteRussian;
                
                case 3:
                    return CocktailTypes.CubaLibre;
                
                case 4:
                    return CocktailTypes.Daiquiri;
                
                case 5:
                    return CocktailTypes.LongIsland;
                
                case 6:
                    return CocktailTypes.Margarita;
                
                case 7:
                    return CocktailTypes.PinaColada;
                
                default:
                    return CocktailTypes.Unknown;
            }
        }
    }

    /// <summary>
    /// Mutable wrapper that lets the controller flag a cocktail as shown without changing the
    /// CocktailInfo from the response.
    /// </summary>
    public class CoctailInfoWrapper
    {
        public CocktailInfo Cocktail { get; set; }
        public bool IsAlreadySelected { get; set; }
    }
}

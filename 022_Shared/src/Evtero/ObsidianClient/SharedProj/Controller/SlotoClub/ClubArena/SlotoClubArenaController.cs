/*
 * Drives the club arena popup from start to result. On start it reads the club model from the game
 * session, loads the arena asset bundle, refreshes club data behind an overlay and refreshes the
 * club machines when needed. It then builds the popup, the optional tutorial, the title, the menu
 * and the current page, shows the popup, and completes with the popup's result. Most awaits are
 * followed by an IsControllerAlive check, so a controller stopped mid-way completes with Unknown
 * instead of touching a torn-down view. Menu clicks set CurrentPage and rebuild the page
 * container, which keeps exactly one page controller child at a time. The page's PageWasShown
 * event drives tutorial steps, the tutorial's BlinkArenaMenuItem event highlights menu items, and
 * OnStop and OnDispose unhook these events.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Core.Extensions;
using Core.Utils;
using DynamicConfig;
using Evtero.Components;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Games.API.Command.UpdateMachines;
using BRITEVEX.Games.API.Games;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.ClubArena.UI;
using BRITEVEX.Shared.SlotoClub.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Shared.SlotoClub.Service;
using XLog;

namespace BRITEVEX.Shared.SlotoClub.ClubArena
{
    using IOverlayFactory = BRITEVEX.Shared.Common.Views.Overlays.IOverlayFactory;
    public class SlotoClubArenaController : UIControllerWithResultBase<SlotoClubArenaResult>,
        ICommandFactoryAware
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SlotoClubArenaController");
        private readonly SlotoClubTimerPresenter.Factory _slotoClubPresenterFactory;
        private readonly CommandFactory _commandFactory;
        private readonly GameSession _gameSession;
        private readonly SlotoClubBenefitsPageController.Factory _slotoClubBenefitFactory;
        private readonly SlotoClubEarnPointsPageController.Factory _slotoClubEarnPointsPageFactory;
        private readonly SlotoClubRulesPageController.Factory _slotoClubRulesPageFactory;
        private readonly IControllerFactory _controllerFactory;
        private readonly IGamerSettings _gamerSettings;
        private readonly IGamesProvider _gamesProvider;
        private readonly GenericCommandProxy _commandProxy;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly ISlotoClubDataService _slotoClubDataService;
        private readonly IDynamicConfig _dynamicConfig;
        private SlotoClubTimerPresenter _slotoClubTimerPresenter;
        private SlotoClubArenaView _arenaPopup;
        /// <summary>
        /// Set only in OnStart, so IsInClub, IsBonusMode and IsNeedShowWelcomeClubTutorial must not
        /// be read before OnStart runs.
        /// </summary>
        private ISlotoClubModelRepository _modelRepository;
        private SlotoClubArenaBasePageController _currentPageController;
        private SlotoClubArenaTutorialController _tutorialController;
        /// <summary>
        /// Flipped by every UpdateMenu call; it holds the value that the next call passes to
        /// ShowMenuAnimation.
        /// </summary>
        private bool _isMenuOpened;
        /// <summary>
        /// InitArenaPage shows the Benefits page for any value other than LearnHow or Rules,
        /// including the enum default, so a caller can preset this before start or leave it unset.
        /// </summary>
        public SlotoClubArenaPage CurrentPage { get; set; }

        public SlotoClubArenaController(UIFactory uiFactory, IOverlayFactory overlayFactory, GameSession gameSession,
            SlotoClubTimerPresenter.Factory slotoClubPresenterFactory, CommandFactory commandFactory,
            SlotoClubBenefitsPageController.Factory slotoClubBenefitFactory,
            SlotoClubEarnPointsPageController.Factory slotoClubEarnPointsPageFactory,
            SlotoClubRulesPageController.Factory slotoClubRulesPageFactory,
            IRemoteAssetsHandler assetsHandler, IControllerFactory controllerFactory,
            ISlotoClubDataService slotoClubDataService, IDynamicConfig dynamicConfig, 
            IGamerSettings gamerSettings, IGamesProvider gamesProvider, GenericCommandProxy commandProxy)
            : base(uiFactory, overlayFactory)
        {
            _gameSession = gameSession;
            _slotoClubPresenterFactory = slotoClubPresenterFactory;
            _commandFactory = commandFactory;
            _slotoClubBenefitFactory = slotoClubBenefitFactory;
            _slotoClubEarnPointsPageFactory = slotoClubEarnPointsPageFactory;
            _controllerFactory = controllerFactory;
            _assetsHandler = assetsHandler;
            _slotoClubRulesPageFactory = slotoClubRulesPageFactory;
            _gamerSettings = gamerSettings;
            _gamesProvider = gamesProvider;
            _commandProxy = commandProxy;
            _slotoClubDataService = slotoClubDataService;
            _dynamicConfig = dynamicConfig;
        }

        public override bool HasFastInitialization => true;

        private bool IsInClub => _modelRepository.InClub;

        private bool IsBonusMode => _modelRepository.IsBonusMode;

        /// <summary>
        /// Both the Benefits and the LearnHow tutorial flags must be set; if either is unset,
        /// InitArenaTutorial loads the tutorial.
        /// </summary>
        private bool IsMainTutorialCompleted => _gamerSettings.SlotoClubArenaBenefitsTutorialWasShown.Value &&
                                                _gamerSettings.SlotoClubArenaLearnHowTutorialWasShown.Value;
        
        /// <summary>
        /// Requires both club membership and the welcome setting; OnPageWasShown gives this
        /// tutorial priority over page tutorials.
        /// </summary>
        private bool IsNeedShowWelcomeClubTutorial => IsInClub && _gamerSettings.ShowWelcomeClubTutorial.Value;

        public ICommandFactory CommandFactory => _commandFactory;

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            _modelRepository = _gameSession.SlotoClubModelRepository;

            // An empty model ends the controller with Unknown before any asset or network request
            // is made.
            if (_modelRepository.IsEmpty)
            {
                Log.Error(LogCategory.Feature | LogCategory.Api, "SlotoClubModelRepository is empty");
                Complete(SlotoClubArenaResult.Unknown);
                return;
            }

            bool isArenaAssetLoaded = await _assetsHandler.RequestAndWait("sloto_club_arena", StopToken, ViewContext, OverlayFactory);

            if (!isArenaAssetLoaded)
                Log.Error(LogCategory.Feature | LogCategory.Api, "Sloto Club arena assets wasn't loaded");

            // The failed load is logged first, then the load failure and a dead controller share
            // one exit path.
            if (!IsControllerAlive || !isArenaAssetLoaded)
            {
                Complete(SlotoClubArenaResult.Unknown);
                return;
            }

            // On a null response UpdateSlotoClubData has already shown the maintenance popup, so
            // this path only completes.
            var isDataUpdated = await UpdateSlotoClubData();
            if (!IsControllerAlive || !isDataUpdated)
            {
                Complete(SlotoClubArenaResult.Unknown);
                return;
            }

            // The machine update's outcome is not checked; only controller liveness decides
            // whether to continue.
            await UpdateSlotoClubMachines();
            
            if (!IsControllerAlive)
            {
                Complete(SlotoClubArenaResult.Unknown);
                return;
            }

            // A second request for the same bundle, this time with only the stop token; the popup
            // is built only if this request also reports success.
            var isAssetForTutorialLoaded =
                await _assetsHandler.RequestAndWait("sloto_club_arena", StopToken);

            if (isAssetForTutorialLoaded && IsControllerAlive)
            {
                var arenaPopup = await TaskUtils.Run(() => UIFactory.CreateAndInitialize<SlotoClubArenaView>());
                _arenaPopup = arenaPopup;

                // Must run after _arenaPopup is set, because the tutorial takes its containers
                // from the popup. It must also run before InitArenaPage, because OnPageWasShown
                // reads _tutorialController.
                await InitArenaTutorial();

                if (!IsControllerAlive)
                {
                    Complete(SlotoClubArenaResult.Unknown);
                    return;
                }

                // InitMenu reads CurrentPage through UpdateMenu for non-members, and InitArenaPage
                // fills the popup's page container, so all three need the popup created above.
                InitArenaTitle();
                InitMenu();
                InitArenaPage();

                var arenaResult = await this.ShowPopup(_arenaPopup);

                // If the popup ends without a completed result, or the controller is no longer
                // alive, Complete is not called here.
                if (IsControllerAlive && arenaResult.IsCompleted)
                {
                    Complete(arenaResult.Result);
                }

                return;
            }

            // Reached when the second asset request fails or the controller died while it was
            // pending.
            Complete(SlotoClubArenaResult.Unknown);
        }

        private Task UpdateSlotoClubMachines()
        {
            var machineIds = _modelRepository.MachineBenefits.Select(machine => machine.machineId).ToArray();
            // Members skip the update, as do players whose games repository already has every
            // benefit machine. For example, with benefits for machines 101 and 102 and both
            // already known, no command is sent.
            if (IsInClub || _gamesProvider.GamesRepository.IsAllMachineIdsAvailable(machineIds))
                return TaskUtils.CompletedTask;
            var request = new UpdateMachinesCommandParams
            {
                MachineType = "slotoclub",
                GamesRepository = _gamesProvider.GamesRepository
            };
            return _commandProxy.Execute("SM.Games:MachinesService", "UpdateMachines", request);
        }

        private Task ShowErrorPopup()
        {
            // Shows the feature-maintenance popup and finishes only when that popup does.
            return this.CreateAndShowPopup(
                UIFactory.CreateAndInitialize<ErrorFeatureMaintenancePopup>);
        }

        private void InitVipIndication()
        {
            // Needs both the lobby config flag and club membership; only the Benefits page calls
            // this, and the other pages hide the indication.
            if (_dynamicConfig.Get<bool>("lobby:vip_lobby") && IsInClub)
                _arenaPopup.ShowVipIndication();
        }

        private async Task<bool> UpdateSlotoClubData()
        {
            SlotoClubDataDto data;
            // The overlay covers the fetch and is disposed by the using block, including on the
            // early return when the controller died.
            using (OverlayFactory.Show(ViewContext))
            {
                data = await _slotoClubDataService.GetSlotoClubData();
                if (!IsControllerAlive)
                    return false;
                // UpdateData receives the response even when it is null; the null check runs only
                // after the overlay has closed.
                _gameSession.SlotoClubModelRepository.UpdateData(data);
            }
            // The error popup is awaited, so OnStart completes with Unknown only after the player
            // closes it.
            if (data == null)
                await ShowErrorPopup();
            return data != null;
        }

        private void InitMenu()
        {
            _arenaPopup.MenuActiveChanged += OnMenuActiveChanged;
            _arenaPopup.MenuBenefitClicked += OnMenuBenefitClicked;
            _arenaPopup.MenuEarningPointsClicked += OnMenuEarningPointsClicked;
            _arenaPopup.MenuRulesClicked += OnMenuRulesClicked;
            _isMenuOpened = false;
            // Members keep the menu as it is. Non-members get one UpdateMenu call, which passes
            // false to ShowMenuAnimation and leaves _isMenuOpened true.
            if (!_gameSession.SlotoClubModelRepository.InClub) UpdateMenu();
        }

        private void OnMenuEarningPointsClicked()
        {
            // Clicking the page already shown does nothing, which avoids tearing down and
            // recreating the same page controller.
            if (CurrentPage == SlotoClubArenaPage.LearnHow)
            {
                return;
            }

            CurrentPage = SlotoClubArenaPage.LearnHow;
            ReInitPageContainer();
        }

        private void OnMenuBenefitClicked()
        {
            if (CurrentPage == SlotoClubArenaPage.Benefits)
            {
                return;
            }

            CurrentPage = SlotoClubArenaPage.Benefits;
            ReInitPageContainer();
        }

        private void OnMenuRulesClicked()
        {
            if (CurrentPage == SlotoClubArenaPage.Rules)
            {
                return;
            }

            CurrentPage = SlotoClubArenaPage.Rules;
            ReInitPageContainer();
        }

        private void ReInitPageContainer()
        {
            // The old page's view nodes must be cleared before InitArenaPage builds the new page
            // into the same container.
            _arenaPopup.PageContainer.RemoveAllChildren(ComponentRemoveMode.ClearAll);
            InitArenaPage();
            _arenaPopup.ResetLearnMoreButtonState();
            // This call also flips _isMenuOpened, as every UpdateMenu call does.
            UpdateMenu();
        }

        private void OnMenuActiveChanged()
        {
            UpdateMenu();
        }

        /// <summary>
        /// Hides both blinks, selects the menu entry for CurrentPage, animates with the current
        /// flag, then flips the flag. Two calls in a row therefore alternate: with the flag false,
        /// the first call animates with false and sets it true, and the next animates with true and
        /// sets it false.
        /// </summary>
        private void UpdateMenu()
        {
            _arenaPopup.EarningPointsBlink_Hide();
            _arenaPopup.RulesBlink_Hide();
            _arenaPopup.ShowMenuPageByType(CurrentPage);
            _arenaPopup.ShowMenuAnimation(_isMenuOpened);
            _isMenuOpened = !_isMenuOpened;
        }

        private void InitArenaTitle()
        {
            Log.Debug(LogCategory.Feature, "SlotoClub: SlotoClubArena init title");
            // A new presenter is created on each title init, and OnDispose deinitializes it. It is
            // initialized only in the bonus-mode and in-club branches.
            _slotoClubTimerPresenter = _slotoClubPresenterFactory(_arenaPopup.FramePulse, _arenaPopup);
            _arenaPopup.SetProgressManiaPoints(_modelRepository.ClubPointValue);
            _arenaPopup.SetProgressValue(_modelRepository.SlotoClubProgressPercent());

            // Bonus mode is tested before membership, so a bonus-mode player gets the two-pass
            // title whatever InClub holds.
            if (IsBonusMode)
            {
                _arenaPopup.SetInBonusModeArenaMode();
                _arenaPopup.ShowTitleWithTwoPasses(
                    _modelRepository.MaxSlotoClubPassCount,
                    _modelRepository.EarnedCoinsInBonusMode,
                    _modelRepository.ClubPointValue);
                _arenaPopup.SetInClubArenaBg();
                _slotoClubTimerPresenter.Initialize();
            }
            else if (IsInClub)
            {
                _arenaPopup.SetInClubArenaMode();
                _arenaPopup.ShowTitleWithOnePass();
                _arenaPopup.SetInClubArenaBg();
                _slotoClubTimerPresenter.Initialize();
            }
            else
            {
                _arenaPopup.SetRegularArenaMode();
                _arenaPopup.SetRegularArenaBg();
                _arenaPopup.ShowTitleWithoutPasses(_modelRepository.TotalDaysInClub, _modelRepository.Threshold);
            }
        }
        
        private void InitArenaPage()
        {
            // The previous page controller is unhooked and removed first; the field is then
            // overwritten by AddCurrentPageController.
            RemoveCurrentPageController();

            SlotoClubArenaBasePageController pageController;

            switch (CurrentPage)
            {
                case SlotoClubArenaPage.LearnHow:
                    Log.Debug(LogCategory.Feature, "SlotoClub: SlotoClubArena init Page Earning Points");
                    InitEarnPointsPageView();
                    pageController = CreateEarnPointsPageController();
                    break;
                case SlotoClubArenaPage.Rules:
                    Log.Debug(LogCategory.Feature, "SlotoClub: SlotoClubArena init Page Rules");
                    InitRulesPageView();
                    pageController = CreateRulesPageController();
                    break;
                default:
                    Log.Debug(LogCategory.Feature, "SlotoClub: SlotoClubArena init Page Benefits");
                    InitBenefitsPageView();
                    pageController = CreateBenefitsPageController();
                    break;
            }

            AddCurrentPageController(pageController);
        }

        private void InitEarnPointsPageView()
        {
            _arenaPopup.Separators_Default();
            _arenaPopup.HideVipIndication();
        }

        private void InitRulesPageView()
        {
            _arenaPopup.Separators_Default();
            _arenaPopup.HideVipIndication();
        }
        
        private void InitBenefitsPageView()
        {
            _arenaPopup.Separators_ShowSeparatorsAnimation();
            InitVipIndication();
        }

        private async Task InitArenaTutorial()
        {
            if (IsMainTutorialCompleted && !IsNeedShowWelcomeClubTutorial)
            {
                return;
            }

            // This request is tied to DisposeToken, while OnStart's asset requests use StopToken.
            var isTutorialAssetLoaded =
                await _assetsHandler.RequestAndWait("sloto_club_arena_tutorial", DisposeToken, ViewContext,
                    OverlayFactory);

            if (!isTutorialAssetLoaded)
                Log.Error(LogCategory.Feature | LogCategory.Resources,
                    "Sloto Club arena tutorial assets wasn't loaded");
            // Returning here leaves _tutorialController null, so OnPageWasShown and the cleanup
            // methods skip the tutorial.
            if (DisposeToken.IsCancellationRequested || !isTutorialAssetLoaded) return;
            _tutorialController = _controllerFactory.CreateEx<SlotoClubArenaTutorialController>()
                .WithContext(ViewContext)
                .Set<SlotoClubArenaTutorialController>(c =>
                {
                    c.StaticLucyContainer = _arenaPopup.StaticLucyContainer;
                })
                .Set<SlotoClubArenaTutorialController>(c =>
                {
                    c.VideoLucyContainer = _arenaPopup.VideoLucyContaner;
                }).Build();
            // Unhooked both in RemoveTutorialController and in OnDispose.
            _tutorialController.BlinkArenaMenuItem += OnBlinkArenaMenuItem;
            AddController(_tutorialController);
        }

        private void OnBlinkArenaMenuItem(SlotoClubArenaPage pageItem)
        {
            // UpdateMenu hides both blinks, so it has to run before a blink is shown; it runs only
            // while the flag is false and flips the flag.
            if (!_isMenuOpened) UpdateMenu();

            // Only LearnHow and Rules have a blink; any other page just gets the menu update
            // above.
            if (pageItem == SlotoClubArenaPage.LearnHow)
            {
                _arenaPopup.EarningPointsBlink_Show();
            }
            else if (pageItem == SlotoClubArenaPage.Rules)
            {
                _arenaPopup.RulesBlink_Show();
            }
        }

        private SlotoClubBenefitsPageController CreateBenefitsPageController()
        {
            // Each page controller gets the popup's shared page container and its own child view
            // context.
            return new ControllerBuilder<SlotoClubBenefitsPageController>(
                    _slotoClubBenefitFactory(new PageParameters(_arenaPopup.PageContainer)))
                .WithContext(ViewContext.CreateChild())
                .Build();
        }
        
        private SlotoClubEarnPointsPageController CreateEarnPointsPageController()
        {
            return new ControllerBuilder<SlotoClubEarnPointsPageController>(
                    _slotoClubEarnPointsPageFactory(new PageParameters(_arenaPopup.PageContainer)))
                .WithContext(ViewContext.CreateChild())
                .Build();
        }
        
        private SlotoClubRulesPageController CreateRulesPageController()
        {
            return new ControllerBuilder<SlotoClubRulesPageController>(
                    _slotoClubRulesPageFactory(new PageParameters(_arenaPopup.PageContainer)))
                .WithContext(ViewContext.CreateChild())
                .Build();
        }

        private void OnPageWasShown(SlotoClubArenaPage page)
        {
            if (_tutorialController == null)
            {
                return;
            }

            // The welcome tutorial, when needed, replaces the page-specific tutorial for every
            // page shown.
            if (IsNeedShowWelcomeClubTutorial)
            {
                _tutorialController.ShowWelcomeClubTutorial();
            }
            else
            {
                _tutorialController.ShowPageTutorial(page);
            }
        }

        private void AddCurrentPageController(SlotoClubArenaBasePageController controller)
        {
            _currentPageController = controller;
            // Subscribed here and unsubscribed in RemoveCurrentPageController before the next page
            // replaces it.
            _currentPageController.PageWasShown += OnPageWasShown;
            AddController(_currentPageController);
        }

        private void RemoveCurrentPageController()
        {
            if (_currentPageController != null)
            {
                _currentPageController.PageWasShown -= OnPageWasShown;
                RemoveController(_currentPageController);
            }
        }

        private void RemoveTutorialController()
        {
            if (_tutorialController != null)
            {
                _tutorialController.BlinkArenaMenuItem -= OnBlinkArenaMenuItem;
                RemoveController(_tutorialController);
            }
        }

        protected override void OnStop()
        {
            RemoveCurrentPageController();
            RemoveTutorialController();

            // The popup is null when OnStart ended before creating it, so the menu handlers were
            // never attached.
            if (_arenaPopup != null)
            {
                _arenaPopup.MenuActiveChanged -= OnMenuActiveChanged;
                _arenaPopup.MenuBenefitClicked -= OnMenuBenefitClicked;
                _arenaPopup.MenuEarningPointsClicked -= OnMenuEarningPointsClicked;
                _arenaPopup.MenuRulesClicked -= OnMenuRulesClicked;
            }
        }

        protected override void OnDispose()
        {
            // The presenter is null if OnStart ended before InitArenaTitle ran.
            _slotoClubTimerPresenter?.Deinitialize();
            if (_tutorialController != null) _tutorialController.BlinkArenaMenuItem -= OnBlinkArenaMenuItem;
        }
    }
}

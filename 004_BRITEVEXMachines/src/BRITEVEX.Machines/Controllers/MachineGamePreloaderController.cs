/*
 * Controls the preloading step of a slot machine and decides which loading screen appears. On a
 * player's first machine launch in a standalone welcome-bonus session with the welcome-bonus
 * feature enabled, it shows a splash whose caption states the welcome bonus amount. That splash
 * uses a dynamic background when one is available and falls back to LoadingScreenPreloader
 * otherwise; in every other case the base preloader is used. It also exposes its result as
 * Task<IPreloaderResult> for ISlotPreloaderController callers.
 */
using System;
using System.Threading.Tasks;
using Core.Cache;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Common.ErrorApi;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.Settings;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using SM.Boom.UI;
using BRITEVEX.CommonViews.Splash;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Games.API.Events;
using SM.GameSeal.API;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Controllers.Common;
using BRITEVEX.Machines.Controllers.Common.Interstitial;

using BRITEVEX.Machines.Controllers.PreloaderBuilder;
using BRITEVEX.Machines.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Providers;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Machines.Slots.States;
using BRITEVEX.Machines.UI.Controls;
using BRITEVEX.Machines.Utils;
using SM.Segmentation.API;
using BRITEVEX.Shared.API;
using BRITEVEX.Trs.API.Contracts;
using BRITEVEX.WelcomeBonus.API.Model;

namespace BRITEVEX.Machines.Controllers
{
    public class MachineGamePreloaderController : PreloaderController<Controllers.PreloaderResults.SlotPreloaderResult>, ISlotPreloaderController
    {
        private readonly UIFactory _uiFactory;
        private readonly CacheManager _cacheManager;
        private readonly ApplicationSettingsProvider _provider;
        private readonly ITrsSessionStateProvider _trsSessionStateProvider;
        private readonly IWelcomeBonusSettings _welcomeBonusSettings;
        private readonly IGameSession _gameSession;
        private readonly MachineGamerSettings _machineGamerSettings;
        private readonly IFeatureProvider _featureProvider;

        public MachineGamePreloaderController(Evtero.Game game, IGameApi gameApi, INavigationStack navigationStack, MachineScreenController screenController, 
            IPreloaderFactory preloaderFactory, UIFactory uiFactory, CacheManager cacheManager, ApplicationSettingsProvider provider, MachineGamerSettings machineGamerSettings, 
            IFeatureProvider featureProvider, ITrsSessionStateProvider trsSessionStateProvider, IWelcomeBonusSettings welcomeBonusSettings, IGameSession gameSession) : base(game, gameApi, navigationStack, screenController, preloaderFactory)
        {
            _uiFactory = uiFactory;
            _cacheManager = cacheManager;
            _provider = provider;
            _trsSessionStateProvider = trsSessionStateProvider;
            _welcomeBonusSettings = welcomeBonusSettings;
            _gameSession = gameSession;
            _machineGamerSettings = machineGamerSettings;
            _featureProvider = featureProvider;
        }
        
        /// <summary>
        /// Hands out this instance typed as ControllerBase, for callers that only know the
        /// interface.
        /// </summary>
        public ControllerBase GetControllerBase => this;


        /// <summary>
        /// Awaits the ResultBase task and returns the same object typed as IPreloaderResult; a
        /// fault or cancellation of the task propagates to the caller.
        /// </summary>
        private async Task<IPreloaderResult> Convert(Task<ResultBase> task)
        {

            return await task;
        }

        /// <summary>
        /// Each read starts a fresh Convert over the task that PreloaderResult returns.
        /// </summary>
        public Task<IPreloaderResult> PreloaderResult1
        {
            get
            {
                return Convert(PreloaderResult);
            }
        }

        public override bool HasFastInitialization => true;

        protected override UI.Controls.PreloaderBase BuildPreloader()
        {
            // The launch count is tested first, so the session and feature checks run only for a
            // player with zero machine launches. For example, with a count of 3 the base preloader
            // is built at once.
            if (_machineGamerSettings.MachinesLaunchCount == 0 && IsDirectToMachineAfterLoadingForNewUser)
                return BuildProviderByDynamicSplash();

            return base.BuildPreloader();
        }

        /// <summary>
        /// True only when all three conditions hold: standalone login, welcome bonus enabled for
        /// the player's segment, and a welcome-bonus session reported by the TRS session state.
        /// </summary>
        private bool IsDirectToMachineAfterLoadingForNewUser => _gameSession.LoginMode == LoginMode.Standalone &&
            _featureProvider.IsSegmentIdEnabled(GameFeature.WelcomeBonus) && _trsSessionStateProvider.IsWelcomeBonusSession;
        
        private PreloaderBase BuildProviderByDynamicSplash()
        {
            // The splash provider is disposed at the end of this block on both paths, after the
            // background has been read.
            using (var dynamicSplashSceneProvider = new DynamicSplashSceneProvider(Game, _cacheManager, _provider))
            {
                var background = dynamicSplashSceneProvider.GetBackground();
                // With no background the code leaves the block and builds the plain loading screen
                // with the same caption.
                if (background != null)
                {
                    var preloaderScene = _uiFactory.CreateAndInitialize<DynamicSplashScreenPreloader>()
                        .WithBackground(background)
                        .WithText(GetText());
                    
                    return preloaderScene;
                }
            }
            
            return _uiFactory.CreateAndInitialize<LoadingScreenPreloader>().WithText(GetText());
        }

        private string GetText()
        {
            // The bonus value is formatted with ToCommaSeparatedString and inserted into the
            // localized Welcome_bonus_splash_text template.
            var welcomeBonus = _welcomeBonusSettings.GetWelcomeBonusValue();
            return string.Format(TextResources.AppResources.Welcome_bonus_splash_text,
                welcomeBonus.ToCommaSeparatedString());
        }
    }
}

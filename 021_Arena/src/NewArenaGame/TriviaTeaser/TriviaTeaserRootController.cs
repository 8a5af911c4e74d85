/*
 * Drives one trivia teaser session: it waits for a login in-app signal, loads the teaser assets,
 * shows the popup that matches the stored poll config, posts the answer and completes.
 * OnInitialize subscribes to the poll config event, which only stores the config, and to the login
 * in-apps event, which starts the flow. The config is checked only after the assets load, so if
 * none has arrived by then the session completes without a popup. The early returns for a dead
 * controller or an unknown popup name end the flow without calling Complete.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Autofac;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Ext;
using XLog;
using Evtero.Scene.V3;
using Evtero.Components;
using Evtero.Events;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.ChoosePromo.API;
using BRITEVEX.ChoosePromo.API.Api;
using BRITEVEX.ChoosePromo.API.Dto;
using SYDENOR.Common.View;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.AutofacExtensions.Controllers;
using Core.Utils;

namespace BRITEVEX.Arena.TriviaTeaser
{
    public class TriviaTeaserRootController : UIControllerWithResultBase<Unit>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("TriviaTeaserRootController");

        //-------------------------------------------------------------
        // Methods (Public)
        //-------------------------------------------------------------
        public TriviaTeaserRootController(
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            IRemoteAssetsHandler assetsHandler,
            IChoosePromoApi pollsApi,
            IExecutionStrategies executionStrategies,
            IEventBusSubscriber eventBusSubscriber)
            : base(uiFactory,  overlayFactory)
        {
            _assetsHandler = assetsHandler;
            _pollsApi = pollsApi;
            _executionStrategies = executionStrategies;
            _eventBusSubscriber = eventBusSubscriber;
        }

        //-------------------------------------------------------------
        // Methods (Protected)
        //-------------------------------------------------------------
        protected override void OnInitialize()
        {
            _pollConfigSubscription = _eventBusSubscriber.Subscribe<PollConfigDto>(
                "ChoosePromo",
                "ChoosePromoShowCustom",
                OnCustomPromoReceived);

            _loginSubscription = _eventBusSubscriber.SubscribeSimple("InApps", "LoginInAppsShown", OnLoginInAppsShown);
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _pollConfigSubscription.DisposeIfNotNull();
            _loginSubscription.DisposeIfNotNull();

            // Detaches the choice handler before disposing the popup, and clears the field so
            // later code sees no popup.
            if (_triviaTeaserPopup != null)
            {
                _triviaTeaserPopup.ChoiceMadeAction -= OnChoiceMade;
                _triviaTeaserPopup.Dispose();
                _triviaTeaserPopup = null;
            }
        }

        //-------------------------------------------------------------
        // Methods (Private)
        //-------------------------------------------------------------
        private async void OnLoginInAppsShown()
        {
            // Disposed at once so the flow runs only for the first login signal.
            _loginSubscription.Dispose();

            // The overlay covers only the asset loading; leaving the using block disposes it,
            // including on the early returns.
            using (OverlayFactory.Show(ViewContext))
            {
                var assetsRequest = await _assetsHandler.RequestAndWait("trivia_teaser", StopToken);
                if (!assetsRequest)
                {
                    Log.Error("Trivia Teaser: assets loading failed!");
                    Complete(Unit.Nothing);
                    return;
                }

                // Checked after the await because loading takes time; this path returns without
                // calling Complete.
                if (!IsControllerAlive)
                {
                    Log.Error("Trivia Teaser: controller is not alive!");
                    return;
                }

            }

            // A vote already cast, or no config received, skips the popup and completes straight
            // away.
            if (_pollConfig != null && _pollConfig.hasVoted == false)
            {
                int viewIndex;
                // The poll name picks the scene: for example trivia_teaser_2 maps to index 1, the
                // second scene listed on TriviaTeaserPopup.
                if (_supportedPopups.TryGetValue(_pollConfig.data.name, out viewIndex) == false)
                {
                    Log.Error("Trivia Teaser: Wrong popup name in poll config!");
                    return;
                }

                await ShowTriviaTeaserPopup(viewIndex);
            }
            else
            {
                Complete(Unit.Nothing);
            }
        }

        private void OnCustomPromoReceived(PollConfigDto config)
        {
            _pollConfig = config;
        }

        private async Task ShowTriviaTeaserPopup(int viewIndex)
        {
            Log.Info("Trivia Teaser: Try to show teaser popup!");

            _triviaTeaserPopup = UIFactory.Create<TriviaTeaserPopup, MultiSceneResourceAttribute>(true, viewIndex);
            _triviaTeaserPopup.ChoiceMadeAction += OnChoiceMade;
            await ShowPopup(_triviaTeaserPopup);
        }


        private async void OnChoiceMade(ChoiceIndex choiceIndex)
        {
            // Unsubscribed first so further clicks on the same popup are ignored and the choice is
            // posted once.
            _triviaTeaserPopup.ChoiceMadeAction -= OnChoiceMade;

            // ChoiceIndex is cast to a position in the config's choices, so their order must match
            // the enum values; an index past the end throws here.
            var choiceConfig = _pollConfig.choices[(int)choiceIndex];

            Log.Info($"Trivia Teaser: User made choice! ChoiceIndex = {choiceIndex}. ChoiceId = {choiceConfig.id}");

            // The post result is not used; the flow goes on even when the post yields null.
            await PostUserChoice(choiceConfig);

            // Close ends the session straight away; a true or false answer plays a result
            // animation and waits for a close request.
            if (choiceIndex == ChoiceIndex.Close)
            {
                _triviaTeaserPopup.DoClose(Unit.Nothing);
                Log.Info("Trivia Teaser: User closed the teaser by X button!");
                Complete(Unit.Nothing);
            }
            else
            {
                ShowResult(choiceConfig.type);
            }
        }

        private void ShowResult(string choiceType)
        {
            // Only the GIFT choice type plays the win animation; any other type, including an
            // unknown one, plays lose.
            switch (choiceType)
            {
                case "GIFT":
                    _triviaTeaserPopup.Teaser_Win();
                    break;
                default:
                    _triviaTeaserPopup.Teaser_Lose();
                    break;
            }

            // Added once the result is shown, so the close button or back button now closes the
            // popup and completes the session.
            _triviaTeaserPopup.ClosePopupAction += () =>
            {
                _triviaTeaserPopup.DoClose(Unit.Nothing);
                Complete(Unit.Nothing);
            };
        }

        private async Task<PollPostResponseDto> PostUserChoice(ChoiceVariantDto choiceConfig)
        {
            // The chosen id is converted to a string and wrapped in a one-element array for the
            // post.
            var selectedChoices = new string[] {choiceConfig.id.ToString()};

            return await Exec.AsyncBlock(
                () =>
                {
                    return _pollsApi.PostPoll(
                        _pollConfig.id,
                        ChoosePromoSourceTrigger.INAPP,
                        2, //popup box
                        ChoosePromoSourceType.POPUP,
                        selectedChoices);
                }
            )
            .With(func =>
            {
                // Passes null as the value returned on a recoverable exception.
                return _executionStrategies.ReturnOnRecoverableException(func, (PollPostResponseDto)null);
            })
            .Build()
            .ConfigureAwait(false);
        }
        
        //-------------------------------------------------------------
        // Fields (Private)
        //-------------------------------------------------------------
        private readonly IEventBusSubscriber _eventBusSubscriber;

        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IChoosePromoApi _pollsApi;
        private readonly IExecutionStrategies _executionStrategies;
        private TriviaTeaserPopup _triviaTeaserPopup;
        private PollConfigDto _pollConfig;
        private IDisposable _loginSubscription;
        private IDisposable _pollConfigSubscription;

        /// <summary>
        /// Keys are poll names from the config; values are indexes into TriviaTeaserPopup's
        /// MultiSceneResource scene list, in the same order.
        /// </summary>
        private readonly Dictionary<string, int> _supportedPopups = new Dictionary<string, int>
        {
            {"trivia_teaser_1", 0},
            {"trivia_teaser_2", 1},
            {"trivia_teaser_3", 2}
        };

    }
}

/*
 * Runs a dice bonus from spin to payout. OnStart asks the API for a spin behind an overlay and
 * waits for the remote "dice_bonus" assets. ShowDiceBonus then either builds and rolls the
 * animated scene or falls back to a plain popup that collects at once. In the scene path, the
 * scene's collect event drives OnCollectClicked, which collects, animates the balance, optionally
 * shares, and completes the controller. Every API call goes through ExecuteWithStrategy for its
 * error handling, and OnStop tears down the scene, its wrapper and the scene view context.
 */
using ApiCommunication.Exceptions;
using Autofac;
using Core.UI;
using Core.Utils;
using DynamicConfig;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.Controls.StateStores;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using ViewContext = SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Analytics.AnalyticsServices;
using BRITEVEX.Arena.Arena.StarDiceBonus.Model;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models.DiceBonus;
using BRITEVEX.Bonuses.Models;
using BRITEVEX.CommonViews.Contracts.Parameters;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Promotions.Repository;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.RewardedAdvertisements;
using BRITEVEX.Sharing.API;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Messages;
using BRITEVEX.Shared.Messages.AlreadyCollectedPopup;
using BRITEVEX.Shared.SlotoClub;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.TextResources;
using SM.Wallet.Balance;
using SM.Wallet.Balance.BalanceImpl;
using SM.Wallet.Balance.Contracts.Types;
using System;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.UI.Controls.V3;
using XLog;

namespace BRITEVEX.Arena.Arena.StarDiceBonus
{
    /// <summary>
    /// Completes with Unit.Nothing on every path: after a successful collect, after any failure, or
    /// once the controller is no longer alive.
    /// </summary>
    public class StarDiceBonusController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("StarDiceBonusController");

#region Dependencies

        private readonly IStarDiceBonusApi _starDiceBonusApi;
        private readonly ICommandFactory _commandFactory;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly GameSession _gameSession;
        private readonly IBalanceProvider _balanceProvider;
        private readonly ViewContext.ViewContext.Factory _viewContextFactory;
        private readonly IBalanceUpdater _balanceUpdater;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly GenericCommandProxy _commandProxy;
        private readonly ISharingAvailabilityProvider _sharingAvailabilityProvider;
        private readonly IGamerSettings _gamerSettings;

#endregion


#region Layout

        private StarDiceBonusScene _scene;
        private SnapshotBackWrapperNode _snapshotBackWrapper;

#endregion

#region Data

        private ViewContext.ViewContext _viewContext;
        /// <summary>
        /// Keeps WrapAndAddScene and UnwrapAndRemoveScene to a single wrap and a single unwrap,
        /// because both OnCollectClicked and OnStop call UnwrapAndRemoveScene.
        /// </summary>
        private bool _isSceneAdded;

        /// <summary>
        /// Inclusive bounds for a valid winIndex, checked by IsSpinResponseCorrect: 1 through 6
        /// pass, while 0 or 7 are rejected.
        /// </summary>
        private const int MinWinIndex = 1;
        private const int MaxWinIndex = 6;

        /// <summary>
        /// Equal to MinWinIndex, so a winIndex of 1 is both valid and passed to the scene as the
        /// joker flag.
        /// </summary>
        private const int JokerIndex = 1;

#endregion

        public StarDiceBonusController(IUIFactory uiFactory, IOverlayFactory overlayFactory,
            IStarDiceBonusApi starDiceBonusApi, ICommandFactory commandFactory,
            IExecutionStrategies executionStrategies,
            GameSession gameSession,
            IBalanceProvider balanceProvider,
            ViewContext.ViewContext.Factory viewContextFactory,
            IBalanceUpdater balanceUpdater,
            IRemoteAssetsHandler assetsHandler,
            IDynamicConfig dynamicConfig, GenericCommandProxy commandProxy,
            ISharingAvailabilityProvider sharingAvailabilityProvider, IGamerSettings gamerSettings) : base(uiFactory, overlayFactory)
        {
            _starDiceBonusApi = starDiceBonusApi;
            _commandFactory = commandFactory;
            _executionStrategies = executionStrategies;
            _gameSession = gameSession;
            _balanceProvider = balanceProvider;
            _viewContextFactory = viewContextFactory;
            _balanceUpdater = balanceUpdater;
            _assetsHandler = assetsHandler;
            _dynamicConfig = dynamicConfig;
            _commandProxy = commandProxy;
            _sharingAvailabilityProvider = sharingAvailabilityProvider;
            _gamerSettings = gamerSettings;
        }

        public override bool HasFastInitialization => true;
        /// <summary>
        /// Falls back to the base ViewContext until ShowDiceBonus creates the scene context, so
        /// overlays and popups shown after that attach to the snapshot node.
        /// </summary>
        private IViewContext CurrentViewContext => _viewContext ?? ViewContext;

        protected override void OnInitialize()
        {

        }

        /// <summary>
        /// The overlay is disposed as soon as the spin await ends. A null response, which callers
        /// treat as a failure already handled by the strategies, or a stopped controller ends the
        /// flow with no result.
        /// </summary>
        protected override async void OnStart()
        {
            SpinStarDiceBonusResponse spinResponse;
            using (OverlayFactory.Show(CurrentViewContext))
            {
                spinResponse = await ExecuteWithStrategy(() => _starDiceBonusApi.SpinDiceBonus());
            }

            if (!IsControllerAlive || spinResponse == null)
            {
                Complete(Unit.Nothing);
                return;
            }

            // A timeout in seconds, read from dynamic config and passed to RequestAndWait; a false
            // result sends ShowDiceBonus down the popup path.
            var timeout = _dynamicConfig.Get<int>("remote_resources:default_tag_download_timeout_sec");
            
            var assetReady = await _assetsHandler.RequestAndWait("dice_bonus",
                StopToken, ViewContext, OverlayFactory, timeout);
            if (IsControllerAlive)
            {
                await ShowDiceBonus(spinResponse, assetReady);
            }
        }

        /// <summary>
        /// The isAssetsReady flag selects the scene path or the RunWithoutRemoteResources popup
        /// path, and both end in Complete.
        /// </summary>
        private async Task ShowDiceBonus(SpinStarDiceBonusResponse spinResponse, bool isAssetsReady)
        {
            if (isAssetsReady)
            {
                _scene = await UIFactory.CreateAndInitializeAsync<StarDiceBonusScene>(StopToken);
                if (!IsControllerAlive || _scene == null)
                {
                    Complete(Unit.Nothing);
                    return;
                }
                
                // Passes the stored share checkbox state to the scene, so the checkbox starts from
                // the saved choice.
                _scene.WithShareValueHolder(_gamerSettings.ShareCheckboxStateChecked);
            }
            else
            {
                await RunWithoutRemoteResources(spinResponse);
                Complete(Unit.Nothing);
                return;
            }
            
            // This check runs only after the scene is created; the popup path shows the amounts
            // without checking winIndex.
            if (!IsSpinResponseCorrect(spinResponse))
            {
                Log.Error(LogCategory.Feature | LogCategory.Api, "Wrong SpinBonus response");
                await ShowServiceErrorPopup();
                Complete(Unit.Nothing);
                return;
            }
            
            Log.Info(LogCategory.Feature  | LogCategory.Api, string.Format(AppResources.Popups_line_YourStarDiceResultIs, spinResponse.baseAmount.ToCommaSeparatedStringWithFractional(), spinResponse.winMultiplier.ToCommaSeparatedStringWithFractional(), spinResponse.totalAmount.ToCommaSeparatedStringWithFractional()));

            // The handler is attached before the scene is added and rolled. Wrapping must also
            // come before the view context is made, because the context is built on
            // _snapshotBackWrapper.SnapshotBackNode.
            _scene.CollectClicked += OnCollectClicked;
            WrapAndAddScene();
            _viewContext = _viewContextFactory(_snapshotBackWrapper.SnapshotBackNode, "StarDiceBonus");
            // The joker flag is true only when winIndex is 1, and sharing availability is read
            // once here.
            _scene.Init(spinResponse.winIndex, spinResponse.winMultiplier, spinResponse.jokerMultiplier, spinResponse.baseAmount, spinResponse.totalAmount, spinResponse.winIndex == JokerIndex, _sharingAvailabilityProvider.IsSharingAvailable);
            // The evening boost promotion shows its multiplier on the scene only when that
            // promotion is enabled in the session.
            if (_gameSession.Promotions.IsEnabled(GamePromotion.Bonus_Special_EveningBonusBoost))
            {
                _scene.EnablePromotion(_gameSession.Promotions.GetSpecialBonusPromotionMultiplier());
            }

            if (IsBoostedBySlotoClub())
            {
                _scene.ShowSlotoClubIndication();
            }

            _scene.RollDice();
        }

        /// <summary>
        /// Unwraps the scene if it is still wrapped, then removes it from Canvas, where
        /// OnCollectClicked may have placed it, before disposing it. The _viewContext is disposed
        /// only if it was ever created.
        /// </summary>
        protected override void OnStop()
        {
            if (_scene != null)
            {
                UnwrapAndRemoveScene();
                Canvas.RemoveChild(_scene);
                _scene.Dispose();
            }
            _viewContext.DisposeIfNotNull();
        }

        protected override void OnDispose()
        {
            
        }
        
        /// <summary>
        /// Wraps the current view with a snapshot back wrapper and places the scene inside it, only
        /// once per controller.
        /// </summary>
        private void WrapAndAddScene()
        {
            if (!_isSceneAdded)
            {
                _snapshotBackWrapper = ViewContext.View.WrapWithSnapshotBack();
                _snapshotBackWrapper.AddView(_scene);
                _isSceneAdded = true;
            }
        }

        /// <summary>
        /// Reverses WrapAndAddScene in the reverse order: the scene is removed from the wrapper
        /// before the wrapper is unwrapped.
        /// </summary>
        private void UnwrapAndRemoveScene()
        {
            if (_isSceneAdded)
            {
                _snapshotBackWrapper.RemoveView(_scene);
                _snapshotBackWrapper.Unwrap();
                _isSceneAdded = false;
            }
        }

        /// <summary>
        /// Fallback when assets are missing. It shows a one-button Collect popup with the base
        /// amount, multiplier and total, waits for it to close, and only then collects. Unlike the
        /// scene path, it sets the balance with the non-silent SetRealBalance, and the caller
        /// completes the controller.
        /// </summary>
        private async Task RunWithoutRemoteResources(SpinStarDiceBonusResponse spinResponse)
        {
            var popup = await UIFactory.CreateAndInitializeAsync<GenericPopup>(StopToken);

            if (!IsControllerAlive || popup == null)
            {
                return;
            }
            
            await this.CreateAndShowPopup(OverlayFactory, () => {
                return popup
                    .WithOneButton(AppResources.Popups_btnName_Collect, AppResources.Booster_StarDiceFullName.ToUpper())
                    .WithText(
                        string.Format(AppResources.Popups_line_YourStarDiceResultIs,  spinResponse.baseAmount.ToCommaSeparatedStringWithFractional(), spinResponse.winMultiplier.ToCommaSeparatedStringWithFractional(),   spinResponse.totalAmount.ToCommaSeparatedStringWithFractional()));
            });
            
            if (!IsControllerAlive)
            {
                return;
            }
            var collectResponse = await CollectBonus();
            if (collectResponse != null)
            {
                _balanceProvider.Balance.SetRealBalance(collectResponse.balance);
            }
            
        }

        /// <summary>
        /// Handles the scene's collect event; isShare carries the share checkbox state. A null
        /// collect response ends the controller without any animation.
        /// </summary>
        private async void OnCollectClicked(bool isShare)
        {
            CollectStarDiceBonusResponse collectResponse = await CollectBonus();
            if (collectResponse == null)
            {
                Complete(Unit.Nothing);
                return;
            }

            // Moves the scene from the snapshot wrapper to Canvas before the balance animation, so
            // UnwrapAndRemoveScene in OnStop then does nothing.
            UnwrapAndRemoveScene();
            Canvas.AddChild(_scene);
            // Sets the new balance silently together with bonusValue. Each RunUpdateBalance event
            // then lets _balanceUpdater decrease that delta over the duration the animator
            // supplies.
            _balanceProvider.Balance.SetRealBalanceSilent(collectResponse.balance, collectResponse.bonusValue);
            _scene.BalanceIndicationAnimator.RunUpdateBalance += duration =>
            {
                _balanceUpdater.DecreaseDelta(collectResponse.bonusValue, duration);
            };
            await _scene.BalanceIndicationAnimator.ShowAnim();

            // Sharing starts only after the animation finishes, and only if the player chose it
            // and the controller is still alive.
            if (isShare && IsControllerAlive)
            {
                var model = new StarDiceBonusSharing(collectResponse.bonusValue);
                await _commandProxy.Execute("SM.Sharing", "Share", new ShareParams(model, ViewContext, StopToken, RegistrationReminderTriggers.ShareStarDiceBonus));
            }

            Complete(Unit.Nothing);
        }

        /// <summary>
        /// Collects behind an overlay that lasts for the whole request, including any retries or
        /// popups raised by the strategies.
        /// </summary>
        private async Task<CollectStarDiceBonusResponse> CollectBonus()
        {
            using (OverlayFactory.Show(CurrentViewContext))
            {
                var collectResponse = await ExecuteWithStrategy(() => _starDiceBonusApi.CollectDiceBonus());
                return collectResponse;
            }
        }

        /// <summary>
        /// Stacks three strategies on the API call. A missing internet connection triggers a retry
        /// popup. An ApiResponseException with the star dice already-collected code shows
        /// AlreadyCollectedPopup. Any other recoverable exception shows the Sorry contact-support
        /// popup.
        /// </summary>
        private Task<TResponse> ExecuteWithStrategy<TResponse>(Func<Task<TResponse>> responseFunc)
        {
            return Exec.AsyncBlock(responseFunc)
                .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, CurrentViewContext, default, StopToken))
                .With(func => _executionStrategies.ExecuteOnException<ApiResponseException, TResponse>(func, ShowAlreadyCollectedPopup, ex => ex.ErrorCode.IsStarDiceBonusAlreadyCollected()))
                .With(func => _executionStrategies.ExecuteOnRecoverableException(func, ShowErrorPopup))
                .Build();
            
        }

        /// <summary>
        /// Accepts winIndex values from MinWinIndex to MaxWinIndex, inclusive at both ends.
        /// </summary>
        private bool IsSpinResponseCorrect(SpinStarDiceBonusResponse response)
        {
            return MinWinIndex <= response.winIndex && response.winIndex <= MaxWinIndex;
        }
        
        private async Task ShowAlreadyCollectedPopup()
        {
            var popup = await UIFactory.CreateAndInitializeAsync<AlreadyCollectedPopup>(StopToken);

            if (!IsControllerAlive || popup == null)
            {
                return;
            }

            await this.CreateAndShowPopup(OverlayFactory, () => popup.AsStarDiceBonus(), CurrentViewContext);
        }

        /// <summary>
        /// Used for recoverable API errors and shows the star dice specific Sorry text with an Ok
        /// button.
        /// </summary>
        private Task ShowErrorPopup()
        {
            return _commandFactory.Get<ContactSupportCommand>().Execute(this, new PopupTextDescriptor(AppResources.Popups_title_Sorry, AppResources.Popups_line_StarDiceIsExperiencing, AppResources.Popups_btnName_Ok));
        }

        /// <summary>
        /// Used when the spin response has an invalid winIndex, and shows the contact-support
        /// command with its default text in the current view context.
        /// </summary>
        private Task ShowServiceErrorPopup()
        {
            return _commandFactory.Get<ContactSupportCommand>().Execute(this, viewContext: CurrentViewContext);
        }

        private Task ShowPopup(Func<PopupV3<Unit>> popupFunc)
        {
            return this.CreateAndShowPopup(OverlayFactory, popupFunc, CurrentViewContext);
        }

        /// <summary>
        /// True when the SlotoClub special bonus boost is active; the scene then shows the
        /// SlotoClub indication.
        /// </summary>
        private bool IsBoostedBySlotoClub()
        {
            return _gameSession.SlotoClubModelRepository.IsSpecialBonusBoostActive;
        }
        
    }
}

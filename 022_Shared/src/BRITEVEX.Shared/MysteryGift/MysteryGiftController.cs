/*
 * Runs the mystery gift mini-game: it downloads the game's remote assets, shows a screen of gift
 * boxes, asks the server to play the box the user taps, collects the resulting bonus and reveals
 * every box. OnStart does the setup in order: assets, then screen creation and event
 * subscriptions, then the optional promotion multiplier and the settings text, then placing the
 * screen in a snapshot-back wrapper and fading it in. After that, screen events drive the flow:
 * BoxTapped plays and collects the bonus, ShowDimBoxes and IncreaseAmountForMultiplier animate the
 * reveal, ResultButtonsClicked moves the screen onto the canvas, and Closed logs analytics, may
 * share the win, and completes the controller. The handlers share the server play response, the
 * selected box index and the collect response, which are all set during the tap handler. OnStop
 * undoes every subscription and whichever placement the screen has at that point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core;
using SYDENOR.Common.UI;
using DynamicConfig;
using Evtero;
using Evtero.Components;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.Analytics;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI.Animations;
using SYDENOR.Common.UI.Controls;
using SYDENOR.Common.UI.Controls.V3;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.FeaturesTracking;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.MysteryGift;
using BRITEVEX.CommonViews.Contracts;
using SM.Core;
using SM.Facebook;
using BRITEVEX.MysteryGift.API;
using BRITEVEX.MysteryGift.API.Model;
using BRITEVEX.MysteryGift.API.Service;
using BRITEVEX.Promotions.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Shared.MysteryGift.Model;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using BRITEVEX.EventBusExtensions.Commands;
using SM.ReelsEngine.API.Components;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Analytics.Events;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Settings;
using XLog;

namespace BRITEVEX.Shared.MysteryGift
{
    /// <summary>
    /// Completes with Canceled when assets, settings or the lifetime check fail during start, with
    /// Failed when playing or collecting the bonus fails, and with Collected or Canceled from the
    /// close handler.
    /// </summary>
    public class MysteryGiftController : SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<MysteryGiftControllerResult>, ICommandFactoryAware
    {
        private readonly GameSession _gameSession;
        private readonly ICommandFactory _commandFactory;
        private readonly IUserBonusService _bonusService;
        private readonly RenvatraAnalytics _analytics;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly GenericCommandProxy _commandProxy;
        private readonly IFeatureProvider _featureProvider;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;
        private readonly ViewContext.Factory _viewContextFactory;
        private readonly IGamerSettings _gamerSettings;
        private readonly IBalanceProvider _balanceProvider;
        private readonly IMysteryGiftBonusService _mysteryGiftBonusService;

        private MysteryGiftScreen _screen;
        /// <summary>
        /// Set on the first tap and never cleared here, so every later tap only logs a warning.
        /// </summary>
        private bool _processingBox;
        /// <summary>
        /// Null until a play request succeeds. The dim, multiplier, win-type and close handlers all
        /// index into it by _selectedBox.
        /// </summary>
        private PlayMysteryBonusResponseModel _playMysteryGiftResponse;
        /// <summary>
        /// Supplies the real balance applied during the balance animation and the evidence token
        /// used when sharing.
        /// </summary>
        private CollectUserBonusResponse _collectUserBonusResponse;
        private int _selectedBox;
        /// <summary>
        /// Created lazily on the first multiplier increase and reused for later calls; disposed in
        /// OnDispose.
        /// </summary>
        private ProgressAnimator _amountAnimator;
        private SnapshotBackWrapperNode _snapshotBackWrapper;
        private ViewContext _viewContext;
        /// <summary>
        /// Records whether the screen sits inside the snapshot-back wrapper, so that wrapping and
        /// unwrapping each happen at most once per placement.
        /// </summary>
        private bool _isSceneAdded;
        private static readonly Logger Log = LogManager.Default.GetLogger("MysteryGiftController");

        public MysteryGiftController(RenvatraAnalytics analytics, IUIFactory uiFactory, IOverlayFactory overlayFactory,
                                     IBalanceProvider balanceProvider, GameSession gameSession, ICommandFactory commandFactory,
                                     IUserBonusService bonusService, ViewContext.Factory viewContextFactory, IRemoteAssetsHandler assetsHandler,
                                     IDynamicConfig dynamicConfig, GenericCommandProxy commandProxy, IFeatureProvider featureProvider,
                                     ISocialNetworkProfileProvider socialNetworkProfileProvider, IGamerSettings gamerSettings,
                                     IMysteryGiftBonusService mysteryGiftBonusService) : base(uiFactory, overlayFactory)
        {
            _analytics = analytics;
            _balanceProvider = balanceProvider;
            _gameSession = gameSession;
            _commandFactory = commandFactory;
            _bonusService = bonusService;
            _viewContextFactory = viewContextFactory;
            _assetsHandler = assetsHandler;
            _dynamicConfig = dynamicConfig;
            _commandProxy = commandProxy;
            _featureProvider = featureProvider;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
            _gamerSettings = gamerSettings;
            _mysteryGiftBonusService = mysteryGiftBonusService;
        }

        /// <summary>
        /// Each await is followed by an IsControllerAlive check, because the controller can be
        /// stopped while the asset download or the settings request is pending.
        /// </summary>
        protected override async void OnStart()
        {
            // The key's suffix marks this timeout as seconds; it bounds RequestAndWait.
            var timeout = _dynamicConfig.Get<int>("remote_resources:default_tag_download_timeout_sec");
            var res = await _assetsHandler.RequestAndWait("mystery_gift_mini_game", StopToken, ViewContext, OverlayFactory,
                                                          timeout);
            // A failed download and a stopped controller are handled the same way. Both exit
            // before _screen is created, so OnStop skips the screen teardown.
            if (!IsControllerAlive || !res)
            {
                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(
                                  GameFeatureEvents.GameFeatureDialogImpressionFailEvent(GameFeatureTypes.MysteryGift,
                                                                                         GameFeatureDialogTypes.LottoFreeResultsScreen,
                                                                                         GameFeatureErrorCodeTypes.Unknown))
                              .ApplyFunnel("mystery_gift")
                              .Build());
                Complete(MysteryGiftControllerResult.Canceled);
                return;
            }
            // Binds the screen's share checkbox to the stored gamer setting.
            _screen = UIFactory.CreateAndInitialize<MysteryGiftScreen>()
                               .WithShareValueHolder(_gamerSettings.ShareCheckboxStateChecked);

            _analytics.LogEvent(
                _analytics.CreateEventBuilder(
                              GameFeatureEvents.GameFeatureDialogImpressionSuccessEvent(GameFeatureTypes.MysteryGift,
                                                                                        GameFeatureDialogTypes.LottoFreeResultsScreen,
                                                                                        "n"))
                          .ApplyFunnel("mystery_gift")
                          .Build());

            // These four handlers, and Closed below, are removed again in OnStop.
            _screen.BoxTapped += MysteryGiftScreenBoxTapped;
            _screen.IncreaseAmountForMultiplier += MysteryGiftScreenIncreaseAmountForMultiplier;
            _screen.ShowDimBoxes += MysteryGiftBonusShowDimBoxes;
            _screen.ResultButtonsClicked += OnResultsClicked;

            // The multiplier is shown only when the segment feature is enabled and an enabled
            // promotion carrying multiplier data exists.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.MysteryGiftPromotion))
            {
                // apply multiplier from promotion
                var multiplierPromotionData = GetPromotionData();
                if (multiplierPromotionData != null)
                {
                    _screen.SetPromotion(multiplierPromotionData.multiplier, multiplierPromotionData.tooltipText);
                }
            }

            // load settings
            var mysteryBonusSettings = await _mysteryGiftBonusService.GetMysteryBonusSettings();
            // This exit runs after the screen exists but before it is wrapped or subscribed to
            // Closed.
            if (!IsControllerAlive)
            {
                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(
                                  GameFeatureEvents.GameFeatureDialogImpressionFailEvent(GameFeatureTypes.MysteryGift,
                                                                                         GameFeatureDialogTypes.LottoFreeResultsScreen,
                                                                                         GameFeatureErrorCodeTypes.Unknown))
                              .ApplyFunnel("mystery_gift")
                              .Build());
                Complete(MysteryGiftControllerResult.Canceled);
                return;
            }
            // Null settings or a MaxWinAmount of zero or less leave the screen's top text
            // unchanged.
            if (mysteryBonusSettings != null && mysteryBonusSettings.MaxWinAmount > 0)
            {
                _screen.SetTopText(mysteryBonusSettings.MaxWinAmount);
            }

            _screen.Closed += OnMysteryGiftClose;

            // Must run before the view context is built below, because that line reads
            // _snapshotBackWrapper.
            WrapAndAddScene();

            _screen.FadeIn();

            // Disposed in OnStop. It stays null if OnStart returned early, which is why disposal
            // goes through DisposeIfNotNull.
            _viewContext = _viewContextFactory(_snapshotBackWrapper.SnapshotBackNode, "MysteryGift");
        }

        /// <summary>
        /// Maps the popup result to an analytics action: CloseAndShare becomes CollectAndShare,
        /// Other becomes ActionOne, and any other value becomes Close. A result that is not
        /// completed cancels the controller without logging.
        /// </summary>
        private async void OnMysteryGiftClose(OperationResult<SharingPopupResult> result)
        {
            if (result.IsCompleted)
            {
                var action = GameFeatureDialogActionTypes.Close;
                if (result.Result == SharingPopupResult.CloseAndShare)
                {
                    action = GameFeatureDialogActionTypes.CollectAndShare;
                }
                else if (result.Result == SharingPopupResult.Other)
                {
                    action = GameFeatureDialogActionTypes.ActionOne;
                }

                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(GameFeatureEvents.GameFeatureDialogUserActionEvent(
                                                      GameFeatureTypes.MysteryGift,
                                                      GameFeatureDialogTypes.LottoPremiumShuffle, action,
                                                      "n"))
                              .ApplyFunnel("mystery_gift")
                              .Build());
                // Sharing reads _collectUserBonusResponse and _playMysteryGiftResponse without
                // null checks, so it depends on a box having been played and collected first.
                if (result.Result == SharingPopupResult.CloseAndShare)
                {
                    var winType = GetMysteryGiftWinType();
                    var evidenceToken = _collectUserBonusResponse.GetBonusInfo<CollectMysteryGiftBonusInfo>()?.evidenceToken;
                    var giftCouponSharing =
                        new MysteryGiftSharing(winType, _playMysteryGiftResponse.GetWinBySelectedBox(_selectedBox),
                                               evidenceToken, _socialNetworkProfileProvider.FirstName);
                    await _commandProxy.Execute("SM.Sharing", "ShareGiftCoupon",
                                                new ShareGiftCouponParams(giftCouponSharing, ViewContext, StopToken,
                                                                          RegistrationReminderTriggers.MysteryGift));
                }

                // With no play response no box was played, so even a normal close ends as
                // Canceled.
                if (_playMysteryGiftResponse == null)
                {
                    Complete(MysteryGiftControllerResult.Canceled);
                    return;
                }
                Complete(MysteryGiftControllerResult.Collected);
            }
            else
            {
                Cancel();
            }
        }

        /// <summary>
        /// Wraps the controller's view in a snapshot-back node and adds the screen to it, doing
        /// nothing if the screen is already added.
        /// </summary>
        private void WrapAndAddScene()
        {
            if (!_isSceneAdded)
            {
                _snapshotBackWrapper = ViewContext.View.WrapWithSnapshotBack();
                _snapshotBackWrapper.AddView(_screen);
                _isSceneAdded = true;
               
            }
        }

        /// <summary>
        /// Moves the screen out of the wrapper and onto the Canvas. Afterwards _isSceneAdded is
        /// false, so the unwrap in OnStop does nothing and only Canvas.RemoveChild detaches the
        /// screen.
        /// </summary>
        private void OnResultsClicked()
        {
            if (_isSceneAdded)
            {
                UnwrapAndRemoveScene();
                Canvas.AddChild(_screen);
            }
        }

        private void UnwrapAndRemoveScene()
        {
            if (_isSceneAdded)
            {
                _snapshotBackWrapper.RemoveView(_screen);
                _snapshotBackWrapper.Unwrap();
                _isSceneAdded = false;
            }
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Unsubscribing first keeps late screen events from reaching a stopped controller. Calling
        /// both the unwrap and Canvas.RemoveChild covers either placement the screen may be in.
        /// </summary>
        protected override void OnStop()
        {
            if (_screen != null)
            {
                _screen.BoxTapped -= MysteryGiftScreenBoxTapped;
                _screen.IncreaseAmountForMultiplier -= MysteryGiftScreenIncreaseAmountForMultiplier;
                _screen.ShowDimBoxes -= MysteryGiftBonusShowDimBoxes;
                _screen.ResultButtonsClicked -= OnResultsClicked;
                _screen.Closed -= OnMysteryGiftClose;
                UnwrapAndRemoveScene();
                Canvas.RemoveChild(_screen);
                _screen.Dispose();
            }
            _viewContext.DisposeIfNotNull();
        }

        protected override void OnDispose()
        {
            _amountAnimator.DisposeIfNotNull();
        }

        public override bool HasFastInitialization => true;
        public ICommandFactory CommandFactory => _commandFactory;

        #region Private methods 

        /// <summary>
        /// Checks the two multiplier promotion kinds and returns the data of the first enabled one,
        /// or null if neither is enabled.
        /// </summary>
        private MysteryGiftMultiplier GetPromotionData()
        {
            MysteryGiftMultiplier multiplierPromotionData = null;

            PromotionModel promotionModel = _gameSession.Promotions.GetFirstEnabled(
                GamePromotion.MysteryGiftWinMultiplier, GamePromotion.MysteryGiftInGameMultiplier);

            if (promotionModel != null)
            {
                multiplierPromotionData = promotionModel.GetData<MysteryGiftMultiplier>();
            }
            return multiplierPromotionData;
        }

        /// <summary>
        /// Dims every box except the selected one, running all dims together. For example, with 5
        /// options and box 2 selected, ShowDim runs for 0, 1, 3 and 4, which matches the list
        /// capacity of Length - 1.
        /// </summary>
        private async void MysteryGiftBonusShowDimBoxes()
        {
            var allWinDescriptions = _playMysteryGiftResponse.Options;
            var tasks = new List<Task>(allWinDescriptions.Length - 1);
            for(var i = 0; i < allWinDescriptions.Length; i++)
            {
                if (i != _selectedBox)
                {
                    tasks.Add(_screen.ShowDim(i));
                }
            }
            await Task.WhenAll(tasks);
        }

        /// <summary>
        /// The order of steps is: lock against further taps, stop the tapped item, hide the
        /// promotion tooltip, show cracks, play on the server, wait, collect the bonus, then
        /// reveal.
        /// </summary>
        private async void MysteryGiftScreenBoxTapped(int selectedBox)
        {
            if (_processingBox)
            {
                Log.Warn("Tapped twice on box");
                return;
            }
            // _selectedBox is stored before the await, so the later handlers index the response by
            // this tap.
            _screen.StopItem(selectedBox);
            _selectedBox = selectedBox;
            _processingBox = true;

            if (_featureProvider.IsSegmentIdEnabled(GameFeature.MysteryGiftPromotion) &&
                GetPromotionData() != null)
            {
                _screen.Promotion_HidePromotion();
            }

            _screen.ShowCracks(selectedBox);

            // Failed is the outcome for every early exit below; success instead leaves completion
            // to the close handler.
            var result = MysteryGiftControllerResult.Failed;
            var response = await _mysteryGiftBonusService.PlayMysteryBonus(selectedBox);

            if (response != null)
            {
                // Waits 1000 on the screen's frame pulse after the cracks are shown and before the
                // reveal begins.
                await GameTimer.Wait(1000, _screen.FramePulse);
                _playMysteryGiftResponse = response;

                if (IsControllerAlive)
                {
                    // The collect request is skipped if the controller stopped during the wait. In
                    // that case _collectUserBonusResponse stays null and the check below completes
                    // with Failed.
                    _collectUserBonusResponse = await _bonusService.Collect(response.BonusId, BonusTypeId.MysteryGift, true);
                }

                // Ends without a reveal, although _playMysteryGiftResponse has already been
                // stored.
                if (!IsControllerAlive || _collectUserBonusResponse == null)
                {
                    Complete(result);
                    return;
                }

                // The real balance is updated only when the screen's balance animation raises
                // RunUpdateBalance, so the new balance appears in step with that animation. The
                // duration argument is not used.
                _screen.BalanceIndicationAnimator.RunUpdateBalance += duration => _balanceProvider.Balance.SetRealBalance(_collectUserBonusResponse.balance);

                ProcessMysteryGift();

                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(GameFeatureEvents.GameFeatureDialogImpressionSuccessEvent(
                                                      GameFeatureTypes.MysteryGift,
                                                      GameFeatureDialogTypes.LottoPremiumShuffle, "n"))
                              .ApplyFunnel("mystery_gift")
                              .Build());
            }
            else
            {
                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(
                                  GameFeatureEvents.GameFeatureDialogImpressionFailEvent(GameFeatureTypes.MysteryGift,
                                                                                         GameFeatureDialogTypes.LottoPremiumShuffle,
                                                                                         GameFeatureErrorCodeTypes.Unknown))
                              .ApplyFunnel("mystery_gift")
                              .Build());
                Complete(result);
            }
        }

        private void ProcessMysteryGift()
        {
            SetupMysteryGiftScreenData();

            // The server's "CONFETTI" win type is passed to ShowWin as a win-all reveal.
            var isWinAll = _playMysteryGiftResponse.WinType == "CONFETTI";

            var type = GetMysteryGiftWinType();

            _screen.ShowWin(_selectedBox, isWinAll, type);
        }

        /// <summary>
        /// A multiplier above 1 takes precedence over the joker flag. For example, if the selected
        /// box has multiplier 2, the result is Multiplier. If the selected box is a joker and
        /// another option has multiplier 3, the result is JokerMultiplier. A joker with no
        /// multiplier anywhere is Joker, and anything else is Normal.
        /// </summary>
        private MysteryGiftWinType GetMysteryGiftWinType()
        {
            var selectedElement = _playMysteryGiftResponse[_selectedBox];
            if (selectedElement.Multiplier > 1)
                return MysteryGiftWinType.Multiplier;
            
            if (selectedElement.IsJoker)
            {
                var hasMultiplier = _playMysteryGiftResponse.Options.FirstOrDefault(o => o.Multiplier > 1) != null;
                return hasMultiplier ? MysteryGiftWinType.JokerMultiplier : MysteryGiftWinType.Joker;
            }
            
            return MysteryGiftWinType.Normal;
        }
        
        /// <summary>
        /// Each box is addressed by the option's own Index, not by its position in the loop. Types
        /// follow the same precedence as GetMysteryGiftWinType, with a joker shown as Jackpot.
        /// </summary>
        private void SetupMysteryGiftScreenData()
        {
            foreach (var desc in _playMysteryGiftResponse.Options)
            {
                _screen.SetBoxAmount(desc.Index, desc.BaseAmount);

                if (desc.Multiplier > 1)
                {
                    _screen.SetBoxType(desc.Index, MysteryGiftBoxType.Multiplier);
                    _screen.SetBoxMultiplier(desc.Index, (int) desc.Multiplier);
                }
                else if (desc.IsJoker)
                {
                    _screen.SetBoxType(desc.Index, MysteryGiftBoxType.Jackpot);
                }
                else
                {
                    _screen.SetBoxType(desc.Index, MysteryGiftBoxType.Normal);
                }
            }

            // The total shown is the server's win for the selected box, cast to long.
            _screen.SetTotalWin((long) _playMysteryGiftResponse.GetWinBySelectedBox(_selectedBox));
        }

        /// <summary>
        /// On its first call, the animator starts from the box's BaseAmount and writes each value
        /// into that box. Each call then animates up to BaseAmount times Multiplier over the given
        /// duration; for example, a base of 100 with multiplier 3 counts up to 300.
        /// </summary>
        private void MysteryGiftScreenIncreaseAmountForMultiplier(int box, int duration)
        {
            if (_amountAnimator == null)
            {
                _amountAnimator = new ProgressAnimator(
                    _screen.FramePulse, _playMysteryGiftResponse[box].BaseAmount, v => _screen.SetBoxAmount(box, v));
            }
            var item = _playMysteryGiftResponse[box];

            _amountAnimator.Animate(item.BaseAmount * item.Multiplier, duration);
        }

        #endregion
    }
}

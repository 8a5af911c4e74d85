/*
 * Runs one server-backed bonus mini game inside a machine and reports how it ended through the
 * BonusResult task. OnInitialize builds the view and the mini game, and hands this controller to
 * the mini game. The mini game then calls back into StartBonusGameRequest, BonusActionRequest and
 * ShowCustomEndPopup. Those callbacks store the bonus id, win type, win amount, free spins and
 * replay flags that Process later reads. The bonus id is sent with each choice. OnStart awaits the
 * mini game's result and Process turns it into a stop, replay or complete result. The network
 * methods can also settle the result early when a request is cancelled or completes with no
 * response.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.Controllers.Events;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.API;
using System.Threading.Tasks;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using SYDENOR.Common.Utils;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using SYDENOR.Common.Shared.Controllers;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Machines.MiniGames;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.Game;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Common.Views;
using PopupTextDescriptor = BRITEVEX.Shared.Common.PopupTextDescriptor;
using XLog;

namespace BRITEVEX.Machines.Controllers
{
    /// <summary>
    /// Acts as the mini game's server API (IMiniGameApi) and as its end-of-bonus replay offer
    /// (IReplayBonus). The view is added to the canvas in OnStart, removed in OnStop and disposed
    /// in OnDispose.
    /// </summary>
    public class BonusGameController : ControllerBase, IMiniGameApi, IReplayBonus
    {
        public class ResultBase : ControllerResultBase
        {
            public ResultBase(BonusGameController controller)
                : base(controller)
            {
            }
        }

        /// <summary>
        /// Reported when the bonus ends without a win, such as after a cancelled request or a mini
        /// game error.
        /// </summary>
        public class StopResult : ResultBase
        {
            public StopResult(BonusGameController controller) : base(controller)
            {
            }
        }

        /// <summary>
        /// Reported when the player bought a replay; it carries the spin response from
        /// GameParams.AdditionalParams so the bonus can be started again.
        /// </summary>
        public class ReplayBonusResult : ResultBase
        {
            public SpinResponseEx SpinResponse { get; private set; }

            public ReplayBonusResult(BonusGameController controller, SpinResponseEx spinResponse) : base(controller)
            {
                SpinResponse = spinResponse;
            }
        }

        /// <summary>
        /// Reported on a normal finish, with the win amount, win type and free spins gathered from
        /// the last choice response.
        /// </summary>
        public class CompleteResult : ResultBase
        {
            public readonly double TotalWin;
            public readonly WinType WinType;
            public readonly int FreeSpinsCount;

            public CompleteResult(BonusGameController controller, double totalWin, WinType winType, int freeSpinsCount) : base(controller)
            {
                TotalWin = totalWin;
                WinType = winType;
                FreeSpinsCount = freeSpinsCount;
            }
        }

        private static readonly Logger Log = LogManager.Default.GetLogger("BonusGameController");

        private readonly Game _game;
        private readonly GameSession _gameSession;
        private readonly MiniGameInitializer _miniGameInitializer;
        private readonly IGameApi _gameApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        private readonly ControllerFactory _controllerFactory;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;

        private SceneObject _gameView;
        private IMiniGame _miniGame;
        private bool _useCheat;
        private bool _isCompleted;
        private long _bonusUniqueId;

        /// <summary>
        /// Asks for a forced loss on the next choice only; BonusActionRequest clears _useCheat
        /// after every request.
        /// </summary>
        private BonusCheat Cheat
        {
            get { return _useCheat ? BonusCheat.Loss : BonusCheat.None; }
        }

        /// <summary>
        /// Owners await BonusResult to learn the outcome. TrySetResult keeps only the first result,
        /// so a later call from Process after an early stop or complete is ignored.
        /// </summary>
        private readonly TaskCompletionSource<ResultBase> _bonusResult = new TaskCompletionSource<ResultBase>(); 
        public Task<ResultBase> BonusResult
        {
            get { return _bonusResult.Task; }
        }

        private WinType _winType;
        private double _winAmount;
        private int _freeSpinsCount;
        private bool _replayBonusAvailable;
        private bool _replayBonus;

        public BonusGameController(Game game, GameSession gameSession, MiniGameInitializer miniGameInitializer, IGameApi gameApi, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, ControllerFactory controllerFactory, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory)
        {
            _game = game;
            _gameSession = gameSession;
            _miniGameInitializer = miniGameInitializer;
            _gameApi = gameApi;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _controllerFactory = controllerFactory;
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
        }

        public BonusPreloaderResultBase GameParams;
        public int GameId;

        protected override void OnInitialize()
        {
            Log.Info(LogCategory.Feature | LogCategory.Machine | LogCategory.Init, string.Format("Start bonus game #{0}", GameId));

            _gameView = new SceneObject(_game);
            // Starts as the bonus id from the preloaded start response, or 0 if there is none.
            // StartBonusGameRequest replaces it, and each BonusChoose request sends it.
            _bonusUniqueId = GameParams.StartResponse != null ? GameParams.StartResponse.bonusUniqueId : 0;
            _miniGame = _miniGameInitializer.Init(GameId, _gameSession, _gameView, GameParams, this, this);
        }

        protected override async void OnStart()
        {
            Canvas.AddChild(_gameView);
            _miniGame.Start();

            try
            {
                // Stopping the controller cancels StopToken, which makes this await throw the
                // OperationCanceledException caught below.
                var miniGameResult = await _miniGame.Result.WithCancellation(StopToken);
                await Process(miniGameResult);
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Machine, "Cancelled starting minigame");
            }
            catch (UnexpectedMiniGameResponseException ex)
            {
                Log.Warn(LogCategory.Machine, "Failed to start minigame", ex);
                // A mini game that got a response it could not handle sends the player back to the
                // arena instead of reporting a result.
                DispatchBubblingEvent(BackToArenaEvent.Default);
            }
        }

        private async Task Process(MiniGameResult result)
        {
            if (result.IsError)
            {
                // The error popup is awaited, so the StopResult is set only after the player
                // dismisses it.
                await this.CreateAndShowPopup(_loadingOverlayFactory, () => CreateErrorPopup());
                _bonusResult.TrySetResult(new StopResult(this));
                return;
            }
            // With no win amount in the mini game result, the total from the last
            // BonusActionRequest is kept.
            if (result.WinAmount.HasValue)
                _winAmount = result.WinAmount.Value;

            if (result.IsShare)
            {
                var model = _gameSession.Games.GetById(GameId);
                DispatchBubblingEvent(
                    new GiftSharingEvent(
                        new BonusGameSharing(model.Name, _winAmount, GameId, result.IconId)));
            }

            // Checked before the normal finish, so a replay bought in ShowCustomEndPopup returns a
            // ReplayBonusResult instead of a CompleteResult.
            if (_replayBonus)
            {
                _bonusResult.TrySetResult(new ReplayBonusResult(this, GameParams.AdditionalParams.SpinResponse));
                return;
            }

            _bonusResult.TrySetResult(new CompleteResult(this, _winAmount, _winType, _freeSpinsCount));
        }

        Popup<Evtero.Unit> CreateErrorPopup()
        {
            return
                _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                    .WithText(
                        new PopupTextDescriptor(GenericErrorPopup.DefaultText.Title, AppResources.Bonus_ErrorOccured,
                            GenericErrorPopup.DefaultText.ButtonName));
        }

        protected override void OnStop()
        {
            Canvas.RemoveChild(_gameView);
        }

        protected override void OnDispose()
        {
            Log.Info(LogCategory.Feature | LogCategory.Machine | LogCategory.Dispose, string.Format("End bonus game #{0}", GameId));

            _miniGame.Dispose();

            _gameView.Dispose();
            ViewContext.Dispose();
        }

        protected override bool HandleEvent(IEvent e)
        {
            // After a game-complete event, both request methods return null and leave the stored
            // state unchanged.
            if (e is GameCompleteEvent)
            {
                _isCompleted = true;
                return false;
            }
            // Arms the cheat for the next BonusActionRequest and reports the event as handled.
            if (e is BonusCheatEvent)
            {
                _useCheat = true;
                return true;
            }
            return base.HandleEvent(e);
        }

        public async Task<CommonResponse> StartBonusGameRequest(int userChoise)
        {
            Log.Trace(LogCategory.Feature | LogCategory.Machine | LogCategory.Api, string.Format("Start bonus game #{0}", GameId));
            // Each With wraps the call built so far: retry with a popup when there is no internet,
            // then error popups for bonus, already-played and general API failures. Each strategy
            // is given a fallback result.
            OperationResult<CommonResponse> r = await Exec.AsyncBlock(() => _gameApi.StartBonusGame(GameId, false, userChoise).AsOperationResult())
                .With(f => _executionStrategies.RetryIfNoInternetWithPopup(f, ViewContext, new OperationResult<CommonResponse>(), StopToken))
                .With(f => _machinesExecutionStrategies.ShowErrorOnBonusResponseException(f, ViewContext, new OperationResult<CommonResponse>(), StopToken))
                .With(f => _machinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(f, ViewContext, new OperationResult<CommonResponse>(default(CommonResponse)), StopToken))
                .With(f => _machinesExecutionStrategies.ShowErrorOnApiResponseException(f, ViewContext, new OperationResult<CommonResponse>(), StopToken))
                .Build();

            // A cancelled request stops the bonus, and the mini game gets null instead of a
            // response.
            if (r.IsCancelled)
            {
                Log.Trace(LogCategory.Feature | LogCategory.Machine | LogCategory.Api, string.Format("Starting bonusgame #{0} was cancelled", GameId));
                _bonusResult.TrySetResult(new StopResult(this));
                return null;
            }
            // A completed operation with no response, such as the fallback that wraps
            // default(CommonResponse), ends the bonus at once with a zero-win CompleteResult.
            if (r.IsCompleted && r.Result == null)
            {
                Log.Trace(LogCategory.Feature | LogCategory.Machine | LogCategory.Api, string.Format("Bonus game #{0} started successfully", GameId));
                _bonusResult.TrySetResult(new CompleteResult(this, 0, WinType.Normal, 0));
                return null;
            }
            if (_isCompleted)
                return null;

            // The id from this response replaces the preloaded one for all later choices.
            _bonusUniqueId = r.Result.bonusUniqueId;

            return r.Result;
        }


        public async Task<CommonResponse> BonusActionRequest(int userChoice, string addInfo)
        {
            Log.Trace(LogCategory.Feature | LogCategory.Machine | LogCategory.Api, string.Format("Choosing bonus #{0} in game #{1}...", userChoice, GameId));

            // Unlike the start request, a NoResponseException here is passed to
            // LogNoInternetException instead of the retry-with-popup strategy. Lost connections
            // get their own bonus error popup.
            OperationResult<CommonResponse> r = await Exec.AsyncBlock(() => _gameApi.BonusChoose(GameId, userChoice, _bonusUniqueId, Cheat, addInfo).AsOperationResult())
            .With(f => _executionStrategies.ExecuteOnException<NoResponseException, OperationResult<CommonResponse>>(f, () => TaskUtils.CompletedTask, LogNoInternetException, null))
            .With(f => _machinesExecutionStrategies.ShowErrorOnConnectionLostInBonus(f, ViewContext, new OperationResult<CommonResponse>(), StopToken))
            .With(f => _machinesExecutionStrategies.ShowErrorOnBonusResponseException(f, ViewContext, new OperationResult<CommonResponse>(default(CommonResponse)), StopToken))
            .With(f => _machinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(f, ViewContext, new OperationResult<CommonResponse>(default(CommonResponse)), StopToken))
            .With(f => _machinesExecutionStrategies.ShowErrorOnApiResponseException(f, ViewContext, new OperationResult<CommonResponse>(), StopToken))
            .Build();
            // The cheat is cleared whatever the outcome, so it affects only one request.
            _useCheat = false;

            if (r.IsCancelled)
            {
                Log.Trace(LogCategory.Feature | LogCategory.Machine | LogCategory.Api, string.Format("Choosing bonus #{0} in game #{1} was cancelled", userChoice, GameId));
                _bonusResult.TrySetResult(new StopResult(this));
                return null;
            }

            // A completed operation with no response ends the bonus early with a zero win, as in
            // StartBonusGameRequest.
            if (r.IsCompleted && r.Result == null)
            {
                Log.Trace(LogCategory.Feature | LogCategory.Machine | LogCategory.Api, string.Format("Bonus #{0} has choosen in game #{1} successfully", userChoice, GameId));
                _bonusResult.TrySetResult(new CompleteResult(this, 0, WinType.Normal, 0));
                return null;
            }
            if (_isCompleted)
                return null;

            // These values feed the CompleteResult built in Process. replayBonusAvailable decides
            // whether ShowCustomEndPopup offers a replay.
            _winType = r.Result.GetWinType();
            _winAmount = r.Result.totalWin;
            // The response's amount is used as the free spins count, converted with
            // Convert.ToInt32.
            _freeSpinsCount = Convert.ToInt32(r.Result.amount);
            _replayBonusAvailable = r.Result.replayBonusAvailable;
            return r.Result;
        }

        /// <summary>
        /// Logs the lost response at error level and returns false to the execution strategy that
        /// called it.
        /// </summary>
        private bool LogNoInternetException(NoResponseException noResponseException)
        {
            Log.Error(LogCategory.Feature | LogCategory.Machine | LogCategory.Api, "NoResponseException in bonus", noResponseException);
            return false;
        }

        public async Task<OperationResult<MiniGameResult>> ShowCustomEndPopup(string formula)
        {
            // A replay is offered only when the session has the ReplayBonus feature and the last
            // choice response said a replay is available.
            if (_gameSession.IsFeatureEnabled(GameFeature.ReplayBonus) && _replayBonusAvailable)
            {
                var result = await this.CreateAndAddController<BuyReplayBonusController, BRITEVEX.Shared.Payments.Controller.ReplayBonusResult>(_controllerFactory,
                _loadingOverlayFactory,
            c =>
            {
                // The purchase controller receives the formula from the mini game and the win
                // stored by the last choice, so it can show them.
                c.Formula = formula;
                c.TotalWin = _winAmount;
                c.GameId = GameId;
            });

                if (result.IsCompleted && result.Result != null)
                {
                    // The replay counts only if it was bought and verification did not fail.
                    // Process reads this flag when the mini game finishes. Sharing is gated on the
                    // same verification.
                    _replayBonus = result.Result.ReplayBonus && !result.Result.IsVerifyFailed;
                    return new OperationResult<MiniGameResult>(
                        new MiniGameResult(result.Result.Share && !result.Result.IsVerifyFailed, null, new double?(0)));
                }
            }
            // An empty OperationResult is returned when no replay is offered, or when the purchase
            // controller completes without a result.
            return new OperationResult<MiniGameResult>();
        }
    }
}

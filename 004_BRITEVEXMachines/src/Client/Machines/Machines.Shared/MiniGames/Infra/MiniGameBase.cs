/*
 * Connects a server-driven bonus minigame to a minigame engine, and completes a result task when
 * the game ends or fails. Init builds the bottom panel and its touch filter, creates the engine,
 * subscribes to its events and loads the start round; Start then runs that round, or reports an
 * error if loading failed. Each user pick is queued and sent to the server, and the queue stays
 * stopped until the response comes back. The response is turned into engine messages by the
 * subclass. A closed response stops the round and leads to the end popup. Init must run before
 * Start, Result or Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using MinigameEngine.Core.FadeSystem;
using MinigameEngine.Core.Helpers;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Helpers;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.UI.Dialogs;
using XLog;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public abstract class MiniGameBase : IMiniGameEngine
	{
		#region Utilities

		/// <summary>
		/// Reports true only for touch events whose location lies inside a fixed rectangle the size
		/// of the panel; any other event type gives false.
		/// </summary>
		private class BottomPanelFilter : IEventFilter
		{
			private readonly Rectangle _rect;
			public BottomPanelFilter(Evtero.Scene.SceneObject panelObject, float panelY)
			{
				// The rectangle starts at x 0 and y panelY. For example, a coordinate height of
				// 1080 and a panel height of 120 place it at y 960, covering the bottom strip.
				_rect = new Rectangle(new Vector2D(0, panelY), new Size(panelObject.Model.Size.Width, panelObject.Model.Size.Height));
			}

			public bool FilterEvent(IEventListener listener, Event e)
			{
				var touchEvent = e as TouchEvent;
				return touchEvent != null && _rect.Contains(touchEvent.Touch.Location);
			}
		}

		#endregion

		#region Consts

		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(MiniGameBase));
		#endregion

		#region Vars

		/// <summary>
		/// Holds the latest server response whose state was Closed; the end popup reads its formula
		/// and its replayBonusAvailable flag.
		/// </summary>
		private IReplayBonus _replayBonus;

		private CommonResponse _lastResponse;
        private MinigameResourceManager _minigameResourceManager;
        /// <summary>
        /// Holds the engine message after which the end popup may appear; OnRoundReady compares it
        /// by reference with each ready round's context.
        /// </summary>
        private IMessageCore _lastMessage;
		
		/// <summary>
		/// Created in Init and completed by the end event, the replay popup or an error path;
		/// TaskCompletionSource.SetResult throws if the task is already complete.
		/// </summary>
		protected TaskCompletionSource<MiniGameResult> _resultSource;
		protected readonly QueueManager<SelectionEventArgs> Queue = new QueueManager<SelectionEventArgs>();
		protected readonly List<IMessageCore> RestoreMessages = new List<IMessageCore>();
		private bool _isPopupShown;
		private Navigator _navigator;
		private BottomPanelFilter _touchFilter;
	    /// <summary>
	    /// Holds the selection last sent to the server; GetSelectionArgs uses it to rebuild
	    /// selection arguments.
	    /// </summary>
	    protected SelectionEventArgs LastSelection;
        private GameSession _gameSession;

        protected abstract INextRoundMessage CreateRestoreMessages(CommonResponse bonusMessage);

		/// <summary>
		/// Конвертирует ответ сервера в IMessageCore, который будет использован в MiniGameEngine
		/// </summary>
		/// <param name="bonusMessage"></param>
		/// <param name="localSelection">Локальный выбор, может отличатся от userSelection в ответе, исплользовать только вKazingHell, Pastor</param>
		/// <returns></returns>
		protected abstract IEnumerable<IMessageCore> ConvertResponceToMessage(CommonResponse bonusMessage, int localSelection);

		/// <summary>
		/// Reading this before Init throws, because the source is still null.
		/// </summary>
		public Task<MiniGameResult> Result => _resultSource.Task;
		#endregion

		#region Properties

		public int GameId { get; set; }
		protected MinigameEngine.Infrastructure.Interface.IMiniGame MiniGameEngine { get; private set; }
		protected BonusState GameState { get; private set; }
		protected INextRoundMessage StartMessage { get; private set; }
		protected IMiniGameApi GameApi { get; private set; }
		protected AdditionalBonusGameParams AdditionalParams { get; private set; }

		#endregion

		#region Methods

		#region Initialization
		
		
		/// <summary>
		/// The order of steps matters: the engine exists before Subscribe attaches handlers, and
		/// the handlers are attached before the start round is loaded.
		/// </summary>
		public void Init(Game game, GameSession gameSession, BonusPreloaderResult result, MachineScreenController screenController, 
            UIFactory uiFactory, IMiniGameApi miniGameApi, IReplayBonus replayBonus, Evtero.Scene.SceneObject root, Navigator navigator)
		{
			GameApi = miniGameApi;
			_replayBonus = replayBonus;
			_resultSource = new TaskCompletionSource<MiniGameResult>();
			AdditionalParams = result.AdditionalParams;
			_gameSession = gameSession;
			_navigator = navigator;
			var panel = uiFactory.CreateAndInitialize<BonusBottomPanel>();
			var commonService = new MinigameCommonService(screenController, panel.Model.Size.Height);
			panel.DrawOrder = commonService.FooterDrawOrder;
			root.AddChild(panel);
			// The panel's top edge is the game height minus the panel height, so the filter
			// rectangle sits flush with the bottom of the screen.
			_touchFilter = new BottomPanelFilter(panel, screenController.GetGameCoordinateSystem().Height - panel.Model.Size.Height);
			_navigator.Root.EventFilters.Add(_touchFilter);

            _minigameResourceManager = new MinigameResourceManager(result.ResourceManager);
			MiniGameEngine = new MinigameEngine.Core.MiniGameEngine(root, result.Configuration, 
                new MinigameFadeElement(game, 0f), commonService, _minigameResourceManager);

			Subscribe();
			StartMessage = LoadStartRound(result.StartResponse);
		}

		/// <summary>
		/// Диспоз ресурсов.
		/// </summary>
		public virtual void Dispose()
		{
			Unsubscribe();
			_navigator.Root.EventFilters.Remove(_touchFilter);
			_minigameResourceManager.Dispose();
			MiniGameEngine.Dispose();
		}

		/// <summary>
		/// Validates the start response and records its state. A restored game gets its message
		/// from the subclass, flagged as a restore; otherwise an empty round message is filled by
		/// InitializeStartMessage and wrapped as round 0. Any exception, including one from a null
		/// response, is logged and gives null, which Start turns into an error result.
		/// </summary>
		protected virtual INextRoundMessage LoadStartRound(CommonResponse response)
		{
			try
			{
				Log.Trace(LogCategory.Machine | LogCategory.Init, "Loading start round...");
				string message;
				if (!ValidateStartGameResponse(response, response.userSelection, out message))
				{
					Log.Warn(LogCategory.Machine | LogCategory.Init, $"Game #{GameId} response couldn't be validated");
					throw new UnexpectedMiniGameResponseException(GameId, message, response);
				}


				SetGameState(response);

				INextRoundMessage startExternalMessage;
				if (GameState == BonusState.Restored)
				{
					startExternalMessage = CreateRestoreMessages(response);
					startExternalMessage.IsRestore = true;
				}
				else
				{
					var startInternalMessage = new RoundMessage();
					InitializeStartMessage(startInternalMessage, response);
					startExternalMessage = new NextRoundMessage(0, startInternalMessage);
				}

				MiniGameEngine.LoadRound(startExternalMessage);
				return startExternalMessage;
			}
			catch (Exception ex)
			{
				Log.Warn(LogCategory.Machine | LogCategory.Init, $"Failed to load start roung in game #{GameId}", ex);
				return null;
			}

		}

		protected void SetGameState(CommonResponse response)
		{
			GameState = response.GetState();
		}

		protected void SetGameState(BonusState state)
		{
			GameState = state;
		}

		/// <summary>
		/// A null StartMessage means LoadStartRound failed, so the result completes as an error
		/// instead of starting the engine.
		/// </summary>
		public void Start()
		{
			if (StartMessage != null)
			{
				MiniGameEngine.Start(StartMessage, RestoreMessages);
			}
			else
			{
				TerminateWithError();
			}
		}

		protected virtual void InitializeStartMessage(IRoundMessage initMessage, CommonResponse bonusMessage)
		{
		}
		#endregion

		#region MiniGameEvents

		protected virtual void OnRoundLoaded(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Runs the subclass hook first, then checks whether this round is the engine's last round
		/// index and whether its context is the stored last message, and passes both flags to the
		/// end-popup check.
		/// </summary>
		protected virtual async void OnRoundReady(object sender, RoundReadyEventArgs e)
		{
			OnRoundReady(e);
			var isLastRound = e.RoundIndex == MiniGameEngine.LastRoundIndex;
			var isLastMessage = e.RoundContext == _lastMessage;

			await ShowEndPopupIfNeccessary(isLastRound, isLastMessage);
		}

		protected virtual void OnRoundReady(RoundReadyEventArgs e)
		{
		}

		private void TerminateWithError()
		{
			var result = new MiniGameResult(isShare: false, isError: true);
			_resultSource.SetResult(result);
		}

		protected virtual async Task ShowEndPopupIfNeccessary(bool isLastRound, bool isLastMessage)
		{
			// The popup shows only when the game is closed, the ready round is not the engine's
			// last round, and it is the last message.
			if (GameState == BonusState.Closed && !isLastRound && isLastMessage)
			{
				await ShowEndPopup();
			}
		}


		/// <summary>
		/// Отоброжает окно результата игры
		/// </summary>
		/// <returns></returns>
		protected async Task ShowEndPopup()
		{
			// Guards against showing the end popup twice when several rounds reach this point.
			if (_isPopupShown)
			{
				return;
			}
			_isPopupShown = true;
			await ShowEndPopup(_lastResponse);
		}

		/// <summary>
		/// Builds the finish message and wraps it at the engine's last round index. When the replay
		/// feature is on and the last response offers a replay bonus, it awaits the custom popup
		/// instead. A completed popup result completes Result with its share flag and skips the
		/// engine; any other outcome falls through to the engine.
		/// </summary>
		private async Task ShowEndPopup(CommonResponse response)
		{
			var lastIndex = MiniGameEngine.LastRoundIndex;
		    var message = GetFinishMessage(response);
		    var nextRoundMessage = GetNextRoundMessageForEndPopup(lastIndex, message);

            //Это сделано только для того чтобы не переписывать весь код игр 8 штук из-за того что нужен информация для дабл бонуса.
            var isReplay = _gameSession.IsFeatureEnabled(GameFeature.ReplayBonus);

            if (isReplay && _lastResponse.replayBonusAvailable)
            {
                var result = await _replayBonus.ShowCustomEndPopup(GetFormula(response));
                if (result.IsCompleted)
                {
                    _resultSource.SetResult(CreateMiniGameResult(result.Result.IsShare));
                    return;
                }
            }

		    MiniGameEngine.ProceedMessage(nextRoundMessage, false);
		}

		protected virtual string GetFormula(CommonResponse response)
		{
			// Produces "amount x totalbet = totalWin". For example, amount 3, bet 50 and win 150
			// gives the shape "3 x 50 = 150", with number formatting done by the extension
			// methods.
			return $"{response.amount.ToCommaSeparatedString()} x {response.totalbet.ToCommaSeparatedStringWithFractional()} = {response.totalWin.ToCommaSeparatedStringWithFractional()}";
		}

	    protected virtual NextRoundMessage GetNextRoundMessageForEndPopup(int lastIndex, IRoundMessage message)
	    {
	        return new NextRoundMessage(lastIndex, message);
	    }

		/// <summary>
		/// Stores the formula and the formatted total win on a round message under string keys, for
		/// the engine to show on the finish screen.
		/// </summary>
		protected virtual IRoundMessage GetFinishMessage(CommonResponse response)
		{
			var message = new RoundMessage();
			message.SetValue("FinishFormula", GetFormula(response));
			message.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedStringWithFractional());
			return message;
		}

		/// <summary>
		/// Формирует сообщение для движка
		/// </summary>
		/// <param name="totalWin"></param>
		/// <param name="picks"></param>
		/// <param name="selectedValue"></param>
		/// <param name="selectionIndex"></param>
		/// <returns></returns>
		protected virtual IRoundMessage GetRoundMessage(int totalWin, int picks, int selectedValue, int selectionIndex)
		{
			return new RoundMessage 
			{
				TotalWin = totalWin, 
				Picks = picks, 
				SelectedValue = selectedValue, 
				SelectionArgs = GetSelectionArgs(selectionIndex)
			};
		}
		#endregion

		#region EnginesEvent
		private void Subscribe()
		{
			MiniGameEngine.OnUserSelection += OnUserSelection;
			MiniGameEngine.OnGameEnded += OnMiniGameEnded;
			MiniGameEngine.OnRoundReady += OnRoundReady;
			MiniGameEngine.OnRoundLoaded += OnRoundLoaded;
		}

		private void Unsubscribe()
		{
			MiniGameEngine.OnUserSelection -= OnUserSelection;
			MiniGameEngine.OnGameEnded -= OnMiniGameEnded;
			MiniGameEngine.OnRoundReady -= OnRoundReady;
			MiniGameEngine.OnRoundLoaded -= OnRoundLoaded;
		}

		/// <summary>
		/// Every pick is queued first; it is sent only if the queue is not stopped by a request
		/// still waiting for its answer.
		/// </summary>
		protected virtual void OnUserSelection(object sender, SelectionEventArgs e)
		{
			Queue.Enqueue(e);
			ProcessMessagesToServer();
		}
		#endregion

		#region GameLogic

		/// <summary>
		/// Обрабатывает событие окончания игры
		/// </summary>
		private void OnMiniGameEnded(object sender, IGameMessage e)
		{
			// Completes Result from the engine's end event, using the share flag the engine
			// reports.
			var result = CreateMiniGameResult(e.IsShare);
			_resultSource.SetResult(result);
		}

		protected virtual MiniGameResult CreateMiniGameResult(bool isShare)
		{
			return new MiniGameResult(isShare: isShare, isError: false);
		}

		/// <summary>
		/// With no previous selection it returns the index with server value -1. If the index
		/// matches the last selection, that same object is returned. Otherwise, for example last
		/// index 2 with value 7 and a new index 4, it returns index 4 carrying value 7, with 2
		/// added to RestoredIndex.
		/// </summary>
		protected SelectionEventArgs GetSelectionArgs(int userSelection)
		{
			var selection = userSelection;
			if (LastSelection != null)
			{
				if (selection != LastSelection.Index)
				{
					return new SelectionEventArgs(selection, LastSelection.ValueToServer)
					{
						RestoredIndex = { LastSelection.Index }
					};
				}
				return LastSelection;
			}
			return new SelectionEventArgs(userSelection, -1);
		}


		/// <summary>
		/// Очищает очередь сообщений, но не обрабатывает текущее в обработке
		/// </summary>
		protected void ClearMessagesQuery()
		{
			Queue.Clear();
		}

		/// <summary>
		/// Останавливает или возобновляет обработку очереди сообщений
		/// </summary>
		protected void StopMessagesQueue(bool isStop)
		{
			Queue.IsStop = isStop;
		}
		
		/// <summary>
		/// Устанавливает последнее сообщение, до которого дожна отыгратся игра при получении последнего ответа от сервера.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="setIfNotNull"></param>
		protected void SetLastMessage(IMessageCore message, bool setIfNotNull = false)
		{
			// The first stored message wins unless setIfNotNull is true; while the field is null,
			// any call overwrites it, even with null.
			if (_lastMessage != null && !setIfNotNull)
			{
				return;
			}
			_lastMessage = message;
		}
		
		
		/// <summary>
		/// The default accepts every response; subclasses override it to reject inconsistent ones.
		/// </summary>
		protected virtual bool ValidateResponse(CommonResponse response, int localSelection, out string errorMessage)
		{
			errorMessage = null;
			return true;
		}

		protected virtual bool ValidateStartGameResponse(CommonResponse response, int selection, out string errorMessage)
		{
			errorMessage = null;
			return true;
		}

		/// <summary>
		/// выполняется при получении респонса с сервера
		/// </summary>
		/// <param name="response"></param>
		/// <param name="selection"></param>
		protected virtual void OnResponse(CommonResponse response, int selection)
		{
		    try
		    {
		        SetGameState(response);
		        if (GameState == BonusState.Closed)
		        {
		            _lastResponse = response;
                    StopCurrentRound();
                }
                else
		        {
					StopMessagesQueue(false);
                }
				
			    IMessageCore message = null;
			    foreach (var nextRoundMessage in ConvertResponceToMessageInternal(response, selection).ToList())
			    {
			        message = nextRoundMessage;
			        MiniGameEngine.ProceedMessage(nextRoundMessage, false);
			    }
                if (GameState == BonusState.Closed)
                {
                    _lastMessage = message;
                }

                ProcessMessagesToServer();
		    }
		    catch
		    {
		        TerminateWithError();
		    }
		}

		/// <summary>
		/// Validation runs before the subclass conversion, and a failed check throws, which
		/// OnResponse turns into an error result.
		/// </summary>
		private IEnumerable<IMessageCore> ConvertResponceToMessageInternal(CommonResponse bonusMessage, int localSelection)
		{
			string message;
			if (!ValidateResponse(bonusMessage, localSelection, out message))
			{
				throw new UnexpectedMiniGameResponseException(GameId, message, bonusMessage);
			}
			return ConvertResponceToMessage(bonusMessage, localSelection);
		}

		/// <summary>
		/// The engine stops first; then the queue is stopped and emptied so no queued pick is sent
		/// after the game closes.
		/// </summary>
		protected void StopCurrentRound()
		{
			MiniGameEngine.Stop();
			StopMessagesQueue(true);
			ClearMessagesQuery();
		}

		/// <summary>
		/// Only validates the start response, throwing when it fails; SendStartBonusGameRequest
		/// catches that and ends the game as an error.
		/// </summary>
		protected virtual void OnStartBonusGameResponse(CommonResponse result, int selection)
		{
			string message;
			if (!ValidateStartGameResponse(result, selection, out message))
			{
				throw new UnexpectedMiniGameResponseException(GameId, message, result);
			}
		}
		#endregion

		#region SharedLogic

		/// <summary>
		/// Обрабатывает очередь событий
		/// </summary>
		private void ProcessMessagesToServer()
		{
			// A selection from the queue stops the queue and becomes LastSelection before its
			// request goes out, so later picks wait until OnResponse reopens the queue.
			var selection = Queue.Proceed();
			//Обработка сообщения сервера, если поледнее не было изменено
			if (selection != null)
			{
				StopMessagesQueue(true);
				LastSelection = selection;
				SendSelectionRequest(LastSelection.ValueToServer, LastSelection.AdditionalInfo);
			}
		}
		#endregion

		#region Server

        /// <summary>
        /// Отправляет запрос на сервер
        /// </summary>
        protected async void SendSelectionRequest(int selection, string additionalInfo = null)
		{
			// Exceptions from the request are not caught here. A null result skips OnResponse, so
			// the queue stays stopped.
			var result = await GameApi.BonusActionRequest(selection, additionalInfo);
			if (result != null)
			{
				// The selection passed on is the value sent to the server, not the picked index.
				OnResponse(result, selection);
			}
		}

		protected async void SendStartBonusGameRequest(int selection)
		{
			// Errors from the validation step end the game as an error; a null result does
			// nothing.
			var result = await GameApi.StartBonusGameRequest(selection);
			if (result != null)
			{
				try
				{
					OnStartBonusGameResponse(result, selection);
				}
				catch
				{
					TerminateWithError();
				}
			}
		}
		#endregion

		#endregion
	}
}

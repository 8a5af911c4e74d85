/*
 * Base for minigames driven by the Evtero engine and a Processor that talks to the mini-game API.
 * Each instance creates one CancellationTokenSource and hands it to both the engine and the
 * processor, so Dispose stops pending work in both. Setup has a required order:
 * InitWithSceneProvider or InitWithSceneFactory, and InitWithProcessor, must come before Init.
 * Init calls into Engine and Processor and only then creates ResultSource, so Result is valid only
 * after Init.
 */
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using NewMinigameEngine.Core;
using NewMinigameEngine.Selections;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Shared;
using System;
using System.Threading;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public abstract class MiniGameBaseNewEngine : IMiniGameBaseNewEngine, IDisposable
	{
		protected IEvteroEngine Engine;
		protected Processor Processor;
		protected AdditionalBonusGameParams AdditionalParams;

		protected TaskCompletionSource<Result> ResultSource;

		protected bool IsAuto { get; set; }
		private readonly CancellationTokenSource _cancellationTokenSource;
		
		private IReplayBonus _replayBonus;
		
		protected MiniGameBaseNewEngine()
		{			
			_cancellationTokenSource = new CancellationTokenSource();
		}

		public Task<Result> Result
		{
			get
			{
				return ResultSource.Task;
			}
		}

		public void Init(Game game, MachineScreenController screenController, UIFactory uiFactory,
			SceneObject root, IMiniGameApi miniGameApi, IReplayBonus replayBonus)
		{
			_replayBonus = replayBonus;
			Processor.InitWithMiniGameApi(miniGameApi);

			// The bottom panel's height is passed to the positioning service so that centred
			// scenes sit above the panel. The panel is drawn at the service's footer draw order.
			var bottomPanel = uiFactory.CreateAndInitialize<BonusBottomPanel>();

			var commandService = new MinigameCommonService(screenController, bottomPanel.Model.Size.Height);
			
			var adapter = new MiniGameScenePositioningServiceAdapter(commandService);

			bottomPanel.DrawOrder = commandService.FooterDrawOrder;
			
			root.AddChild(bottomPanel);
			
			Engine.Init(game, root, adapter);

			ResultSource = new TaskCompletionSource<Result>();
		}

		public void InitWithSceneProvider(ISceneProvider sceneProvider)
		{
			Engine = new EvteroEngine(_cancellationTokenSource.Token);
			Engine.InitWithSceneProvider(sceneProvider);
		}

		public void InitWithSceneFactory(ISceneFactory sceneFactory)
		{
			InitWithSceneProvider(new SceneFactorySceneProvider(sceneFactory));
		}

		public void InitWithProcessor(Processor processor)
		{
			Processor = processor;
			Processor.InitWithCancellationToken(_cancellationTokenSource.Token);
		}

		public void InitWithAdditionalParams(AdditionalBonusGameParams additionalParams)
		{
			AdditionalParams = additionalParams;
		}

		public abstract Task OnStart();
		public abstract Task OnRestore();
		
		public abstract Task OnStartPreload();
		public abstract Task OnRestorePreload();

		/// <summary>
		/// Shows the replay end popup with the formula. When the popup's outcome is completed,
		/// ResultSource is set with the popup's share choice and true is returned. SetResult throws
		/// if the result was already set.
		/// </summary>
		protected async Task<bool> IsReplayAvailable()
		{
			var isReplayAvailableResult = await _replayBonus.ShowCustomEndPopup(GetFormula());
			if(isReplayAvailableResult.IsCompleted){
			    ResultSource.SetResult(new Result(isReplayAvailableResult.Result.IsShare));
			    return true;
			}

			return false;
		}

		protected virtual string GetFormula()
		{
			return string.Format("{0} x {1} = {2}", Processor.LastResponse.amount.ToCommaSeparatedString(), Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(), (object) GetTotalWin());
		}

		protected virtual string GetTotalWin()
		{
			return Processor.LastResponse.totalWin.ToCommaSeparatedStringWithFractional();
		}

		public void Dispose()
		{
			// Cancelling first makes a pending Processor.Process call throw once its API request
			// returns, before the engine is disposed.
			_cancellationTokenSource.Cancel();
			OnDispose();
			Engine.Dispose();
		}

		protected CancellationTokenSource CancellationTokenSource
		{
			get { return _cancellationTokenSource; }
		}

		protected virtual void OnDispose()
		{
		}
	}
}

using System;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.Common
{
	public abstract class MiniGameScenarioBase : IMiniGameBaseNewEngine
	{
		protected Func<Task<bool>> IsReplayAvailable;
		protected AdditionalBonusGameParams AdditionalParams;
		
		private readonly Func<IEvteroEngine> _getEngineFunc;
		private readonly Func<Processor> _getProcessorFunc;
		private readonly Func<TaskCompletionSource<Result>> _getResultSourceFunc;

		protected IEvteroEngine Engine
		{
			get
			{
				return _getEngineFunc();
			}
		}

		protected Processor Processor
		{
			get
			{
				return _getProcessorFunc();
			}
		}

		protected TaskCompletionSource<Result> ResultSource
		{
			get
			{
				return _getResultSourceFunc();
			}
		}
		
		protected MiniGameScenarioBase(Func<IEvteroEngine> getEngineFunc, Func<Processor> getProcessorFunc, 
			Func<TaskCompletionSource<Result>> getResultSourceFunc, Func<Task<bool>> isReplayAvailable, AdditionalBonusGameParams additionalParams)
		{
			_getEngineFunc = getEngineFunc;
			_getProcessorFunc = getProcessorFunc;
			_getResultSourceFunc = getResultSourceFunc;
			AdditionalParams = additionalParams;
			IsReplayAvailable = isReplayAvailable;
			CancellationTokenSource = new System.Threading.CancellationTokenSource();
		}

		/// <summary>
		/// The data-driven scenarios' form: no result source (the switcher hands the game's result on from the share
		/// the scenario sets), and the game's own cancellation, which the scenario's actions run under.
		/// </summary>
		protected MiniGameScenarioBase(Func<IEvteroEngine> getEngineFunc, Func<Processor> getProcessorFunc,
			Func<Task<bool>> isReplayAvailable, AdditionalBonusGameParams additionalParams, System.Threading.CancellationTokenSource cancellationTokenSource)
			: this(getEngineFunc, getProcessorFunc, null, isReplayAvailable, additionalParams)
		{
			CancellationTokenSource = cancellationTokenSource;
		}

		protected System.Threading.CancellationTokenSource CancellationTokenSource { get; }

		/// <summary>The last pick's answer (null before the first pick).</summary>
		protected global::BRITEVEX.GameNRE.Model.CommonResponse LastBonusResponse
		{
			get { return Processor.LastBonusResponse; }
		}

		/// <summary>What the player chose on the scenario's finish popup (share).</summary>
		protected bool IsShare { get; set; }

		public void Dispose()
		{
			OnDispose();
		}

		// What the scenario holds beyond the game's own engine (an animation player...) is let go here.
		protected virtual void OnDispose()
		{
		}
		
		public abstract Task OnStart();
		public abstract Task OnRestore();

		public abstract Task OnStartPreload();
		public abstract Task OnRestorePreload();
		
		protected virtual string GetFormula()
		{
			return string.Format("{0} X {1} = {2}", Processor.LastResponse.amount.ToCommaSeparatedString(), Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(), (object) GetTotalWin());
		}

		protected virtual string GetTotalWin()
		{
			return Processor.LastResponse.totalWin.ToCommaSeparatedStringWithFractional();
		}
	}
}

/*
 * Base for a minigame scenario that runs inside a MiniGameScenarioSwitcher and does not own its
 * engine. Engine, Processor and ResultSource are read through getter delegates on every access. A
 * scenario therefore sees whatever the owning switcher holds at that moment, including a
 * ResultSource created after the scenario was built. Subclasses implement the start, restore and
 * preload steps and may override the formula and total-win text.
 */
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
		/// Passes null for the result-source getter, so ResultSource must not be read by scenarios
		/// built this way. The switcher sets the result itself after OnStart or OnRestore finishes.
		/// The shared token source lets the owner's Dispose cancel work started here.
		/// </summary>
		protected MiniGameScenarioBase(Func<IEvteroEngine> getEngineFunc, Func<Processor> getProcessorFunc,
			Func<Task<bool>> isReplayAvailable, AdditionalBonusGameParams additionalParams, System.Threading.CancellationTokenSource cancellationTokenSource)
			: this(getEngineFunc, getProcessorFunc, null, isReplayAvailable, additionalParams)
		{
			CancellationTokenSource = cancellationTokenSource;
		}

		protected System.Threading.CancellationTokenSource CancellationTokenSource { get; }

		protected global::BRITEVEX.GameNRE.Model.CommonResponse LastBonusResponse
		{
			get { return Processor.LastBonusResponse; }
		}

		protected bool IsShare { get; set; }

		/// <summary>
		/// Only runs OnDispose; the cancellation source is not cancelled here.
		/// </summary>
		public void Dispose()
		{
			OnDispose();
		}

		protected virtual void OnDispose()
		{
		}
		
		public abstract Task OnStart();
		public abstract Task OnRestore();

		public abstract Task OnStartPreload();
		public abstract Task OnRestorePreload();
		
		/// <summary>
		/// Builds "{amount} X {totalbet} = {total win}" from the last response, with an uppercase X
		/// unlike the lowercase x in MiniGameBaseNewEngine.GetFormula.
		/// </summary>
		protected virtual string GetFormula()
		{
			return string.Format("{0} X {1} = {2}", Processor.LastResponse.amount.ToCommaSeparatedString(), Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(), GetTotalWin());
		}

		protected virtual string GetTotalWin()
		{
			return Processor.LastResponse.totalWin.ToCommaSeparatedStringWithFractional();
		}
	}
}

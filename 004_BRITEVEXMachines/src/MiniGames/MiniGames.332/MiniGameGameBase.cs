/*
 * Base for the mini-games here. Subclasses implement start, restore and their preload steps, and
 * read the engine, processor and result source through getter delegates supplied at construction.
 * Each property access invokes its delegate, so a read gets whatever the owner holds at that
 * moment rather than a value fixed when the object was built. The formatting helpers build win
 * text from the processor's last response.
 */
using System;
using System.Threading.Tasks;
using Evtero.Ext;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    internal abstract class MiniGameGameBase : IMiniGameBaseNewEngine
    {
        private readonly Func<IEvteroEngine> _getEngineFunc;
        private readonly Func<Processor> _getProcessorFunc;
        private readonly Func<TaskCompletionSource<Result>> _getResultSourceFunc;
        /// <summary>
        /// Unlike the readonly getters, this delegate is protected and assignable, so derived
        /// classes may replace it.
        /// </summary>
        protected Func<Task<bool>> IsReplayAvailable;

        public abstract Task OnStart();
        public abstract Task OnRestore();
        public abstract Task OnStartPreload();
        public abstract Task OnRestorePreload();

        protected IEvteroEngine Engine
        {
            get { return _getEngineFunc(); }
        }

        protected Processor Processor
        {
            get { return _getProcessorFunc(); }
        }

        protected TaskCompletionSource<Result> ResultSource
        {
            get { return _getResultSourceFunc(); }
        }

        protected MiniGameGameBase(
            Func<IEvteroEngine> getEngineFunc,
            Func<Processor> getProcessorFunc,
            Func<TaskCompletionSource<Result>> getResultSourceFunc,
            Func<Task<bool>> isReplayAvailable)
        {
            _getEngineFunc = getEngineFunc;
            _getProcessorFunc = getProcessorFunc;
            _getResultSourceFunc = getResultSourceFunc;
            IsReplayAvailable = isReplayAvailable;
        }

        /// <summary>
        /// Yields "amount X totalbet = totalWin" from the last response. The amount uses plain
        /// comma grouping, while the bet and the win keep their fractional digits.
        /// </summary>
        protected virtual string GetFormula()
        {
            return string.Format(
                "{0} X {1} = {2}",
                Processor.LastResponse.amount.ToCommaSeparatedString(),
                Processor.LastResponse.totalbet.ToCommaSeparatedStringWithFractional(),
                GetTotalWin()
                );
        }

        protected string GetTotalWin()
        {
            return Processor.LastResponse.totalWin.ToCommaSeparatedStringWithFractional();
        }
    }
}

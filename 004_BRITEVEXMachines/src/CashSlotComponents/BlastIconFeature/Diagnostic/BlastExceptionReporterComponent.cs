/*
 * Turns the "BlastIconFreeze" event into an exception report that carries the current stack trace.
 * MaxDelayWrapperAction dispatches this event when its delay runs out. Other events go to the base
 * handler. The reporter is Lazy, so it is resolved only on the first freeze.
 */
using System;
using Core.Controllers.Infra.Events;
using Core.Crashes;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature.Diagnostic
{
    /// <summary>
    /// Reports a blast icon freeze as an exception
    /// </summary>
    public class BlastExceptionReporterComponent : SlotComponentBase
    {
        private readonly Lazy<IExceptionReporter> _exceptionReporter;

        public BlastExceptionReporterComponent(Lazy<IExceptionReporter> exceptionReporter)
        {
            _exceptionReporter = exceptionReporter;
        }

        /// <summary>
        /// Event processing
        /// </summary>
        /// <param name="e">Event for processing</param>
        protected override bool HandleEvent(IEvent e)
        {
            if (e.IsSimpleEvent("BlastIconFreeze"))
            {
                var stackTrace = $"   at {Environment.NewLine}{Environment.StackTrace}";
                var exception = new AppStackTraceException("BlastIconFreeze", null, stackTrace);
                _exceptionReporter.Value.ReportException(exception);
                // The freeze event is consumed here and is not passed to the base handler.
                return true;
            }

            return base.HandleEvent(e);
        }
    }
}

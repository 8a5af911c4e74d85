/*
 * Result of a relogin attempt, stored as just an exception and a not-needed flag, with every
 * property derived from those two.
 */
using System;

namespace BRITEVEX.Messaging
{
    public struct ReloginResult
    {
        private readonly Exception _exception;
        private readonly bool _notNeeded;

        private ReloginResult(Exception exception, bool shouldNotRelogin)
        {
            _exception = exception;
            _notNeeded = shouldNotRelogin;
        }

        public bool IsSuccessful => _exception == null;
        /// <summary>
        /// Only the exception's type decides this, so Failed given an OperationCanceledException
        /// also reads as canceled.
        /// </summary>
        public bool WasCanceled => _exception is OperationCanceledException;
        public bool ReloginNotNeeded => _notNeeded;
        /// <summary>
        /// True only for a non-null exception that is not a cancellation and not flagged
        /// not-needed. For example, Canceled() yields IsSuccessful false, WasCanceled true and
        /// HasFailed false.
        /// </summary>
        public bool HasFailed => !IsSuccessful && !WasCanceled && !ReloginNotNeeded;
        public Exception Exception => _exception;

        public static ReloginResult Successful()
        {
            return new ReloginResult(null, false);
        }

        public static ReloginResult Failed(Exception e)
        {
            return new ReloginResult(e, false);
        }

        public static ReloginResult Canceled()
        {
            return Canceled(new OperationCanceledException());
        }

        public static ReloginResult Canceled(OperationCanceledException e)
        {
            return new ReloginResult(e, false);
        }

        public static ReloginResult NotNeeded()
        {
            // Has no exception, so IsSuccessful is also true alongside ReloginNotNeeded.
            return new ReloginResult(null, true);
        }

        public override string ToString()
        {
            if (WasCanceled) return "Relogin canceled";
            if (IsSuccessful) return "Relogin successful";
            if (ReloginNotNeeded) return "Relogin not needed";
            return "Relogin failed: " + Exception.Message;
        }
    }
}

/*
 * Wraps one exception, set at construction and read-only afterwards, for the error presenter.
 */
using System;

namespace BRITEVEX.FeatureMachineCommon.ErrorHandling
{
    public class MachineErrorPresenterParameters
    {
        public MachineErrorPresenterParameters(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }
}

/*
 * Wraps the outcome of a request in one of three states: Completed with a value, Cancelled, or
 * Invalid. Only the public constructor produces Completed, and it rejects null. The static
 * CancelledResult and InvalidResult properties go through the private constructor and build a new
 * instance on every read. Callers should test IsCompleted before reading Result, because Result
 * throws in the other two states.
 */
using System;

namespace BRITEVEX.Machines.Networking.Common
{
    public class MachinesRequestResult<T> : IMachinesRequestResult<T>
    {
        private readonly T _result;

        public MachinesRequestResult(T result)
        {
            // For a non-nullable value type T this comparison is always false, so the check only
            // rejects nulls of reference or nullable types.
            if (result == null)
            {
                throw new ArgumentNullException("result", "Result can not be null in Completed state");
            }
            _result = result;
            _state = ResultState.Completed;
        }

        /// <summary>
        /// Leaves _result at default(T), which is why Result refuses to return it outside the
        /// Completed state.
        /// </summary>
        private MachinesRequestResult(ResultState resultState)
        {
            _state = resultState;
        }

        private readonly ResultState _state;

        public ResultState State
        {
            get { return _state; }
        }

        public T Result
        {
            get
            {
                // Cancelled and Invalid results have no value, so reading one throws instead of
                // handing back default(T).
                if (State != ResultState.Completed)
                {
                    throw new InvalidOperationException(string.Format("Result is undefined in {0} state", _state));
                }
                return _result;
            }
        }

        public bool IsCompleted
        {
            get { return State == ResultState.Completed; }
        }

        public bool IsCancelled
        {
            get { return State == ResultState.Cancelled; }
        }

        public bool IsInvalid
        {
            get { return State == ResultState.Invalid; }
        }

        public static MachinesRequestResult<T> CancelledResult
        {
            get { return new MachinesRequestResult<T>(ResultState.Cancelled); }
        }

        public static MachinesRequestResult<T> InvalidResult
        {
            get { return new MachinesRequestResult<T>(ResultState.Invalid); }
        }
    }
}

using System;

namespace InAppPurchases.Android.Common
{
    /// <summary>
    /// An exception with <see cref="ServiceBindState"/> value of the service connection when it has occurred.
    /// </summary>
    public class ServiceBindException : Exception
    {
        public readonly ServiceBindState State;

        public ServiceBindException(ServiceBindState state, string message) : base (message) { State = state; }
        public ServiceBindException (ServiceBindState state, string message, Exception inner)
            : base (message, inner)
        { 
            State = state;
        }
    }
}

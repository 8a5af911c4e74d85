/*
 * Wraps an unsubscribe delegate as IDisposable; each Dispose call runs the delegate.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager
{
    using System;
    using System.Diagnostics.Contracts;

    public class FeatureEventUnsubscribeToken : IDisposable
    {
        private readonly Action _unsubscribeAction;

        public FeatureEventUnsubscribeToken(Action unsubscribeAction)
        {
            Contract.Requires(unsubscribeAction != null);

            _unsubscribeAction = unsubscribeAction;
        }

        public void Dispose()
        {
            _unsubscribeAction();
        }
    }
}

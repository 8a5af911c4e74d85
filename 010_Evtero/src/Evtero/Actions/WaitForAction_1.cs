/*
 * The same wait, but for an event with one argument of type T: the action finishes only when the
 * argument equals the value given to the constructor, compared through IEquatable<T>.
 */
using System;

namespace Evtero.Actions
{
    public class WaitForAction<T> : WaitForAction where T : IEquatable<T>
    {
        private readonly T _param;
        public WaitForAction(object sender, string actionName, T param)
            :base(sender, actionName)
        {
            _param = param;            
        }

        protected override MulticastDelegate CreateHandler()
        {
            Action<T> handler = (Action<T>)WeakEventHandler.Make<object, WaitForAction<T>, T>(
                Sender, 
                this,
                 (act, param) => act.StopWait(param),
                (sender, e) => UnsubscribeFromAction(sender, ActionName, e)
            );

            return handler;
        }

        protected void StopWait(T param)
        {
            // _param is only read when the event fires, after construction is complete.
            if (_param.Equals(param))
            {
                StopWait();
            }
        }
    }
}

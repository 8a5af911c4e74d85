/*
 * Keeps an interval action unfinished until a named event on a sender object fires. The
 * constructor subscribes through reflection with a handler built by CreateHandler. When the event
 * fires, the handler sets the skip flag that Update returns. The generic form finishes only when
 * the event's argument equals a stored value.
 */
using System;
using System.Reflection;
using Evtero.Actions.Interval;
using Evtero.Utils;

namespace BRITEVEX.Machines.Slots.Components.Actions
{
    public class WaitForAction : Evtero.Actions.Interval.AbstractIntervalAction
    {
        protected readonly string ActionName;
        protected readonly object Sender;
        /// <summary>
        /// Once set it is never cleared, so the action stays finished.
        /// </summary>
        private bool _skip;

        public WaitForAction(object sender, string actionName)
        {
            Sender = sender;
            ActionName = actionName;
            // Subscribing in the constructor calls the virtual CreateHandler before a derived
            // constructor body runs. In the generic form, _param is assigned afterwards, but it is
            // read only when the event fires.
            SubscribeForAction();
        }

        protected virtual MulticastDelegate CreateHandler()
        {
            // WeakEventHandler.Make receives the sender, this action, a callback that ends the
            // wait, and a removal callback that unsubscribes by event name. The cast to Action
            // requires the event to have that delegate type.
            return (Action)WeakEventHandler.Make<object, WaitForAction>(Sender, this, act => { act.StopWait(); }, (sender, e) => { UnsubscribeFromAction(sender, ActionName, e); });
        }

        protected void StopWait()
        {
            _skip = true;
        }

        protected MulticastDelegate SubscribeForAction()
        {
            // With no sender or an empty event name, nothing is subscribed and null is returned,
            // so the event cannot end the wait.
            if (Sender == null || string.IsNullOrEmpty(ActionName))
                return null;

            MulticastDelegate actionHandler = CreateHandler();
            EventInfo eventInfo = Sender.GetType().GetRuntimeEvent(ActionName);
            // A missing event leaves eventInfo null, and a delegate of the wrong type makes the
            // add call throw. Either failure is swallowed and reported by returning null.
            try
            {
                MethodInfo addMethod = eventInfo.AddMethod;
                object[] parameters = { actionHandler };
                addMethod.Invoke(Sender, parameters);
            }
            catch
            {
                actionHandler = null;
            }

            return actionHandler;
        }

        protected static void UnsubscribeFromAction(object obj, string actionName, MulticastDelegate action)
        {
            // A null delegate means nothing was subscribed, so there is nothing to remove.
            if (action == null)
                return;

            EventInfo eventInfo = obj.GetType().GetRuntimeEvent(actionName);
            try
            {
                object[] parameters = { action };
                eventInfo.RemoveMethod.Invoke(obj, parameters);
            }
            catch
            {
                // ignored
            }
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            return _skip;
        }
    }

    public class WaitForAction<T> : WaitForAction where T : IEquatable<T>
    {
        private readonly T _param;

        public WaitForAction(object sender, string actionName, T param) : base(sender, actionName)
        {
            _param = param;
        }

        protected override MulticastDelegate CreateHandler()
        {
            // Casting to Action<T> requires the event to carry a single argument of type T.
            return (Action<T>)WeakEventHandler.Make<object, WaitForAction<T>, T>(Sender, this, (act, param) => { act.StopWait(param); }, (sender, e) => { UnsubscribeFromAction(sender, ActionName, e); });
        }

        protected void StopWait(T param)
        {
            // Only an argument equal to the stored value ends the wait. Any other argument is
            // ignored.
            if (_param.Equals(param))
                StopWait();
        }
    }
}

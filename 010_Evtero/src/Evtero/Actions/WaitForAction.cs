/*
 * An interval action that does nothing per frame and finishes only after an event on Sender, found
 * by name through reflection, fires: the constructor subscribes a handler from
 * WeakEventHandler.Make whose callback calls StopWait, which sets the flag that Finished returns.
 */
using System;
using System.Reflection;

namespace Evtero.Actions
{
    public class WaitForAction : AbstractIntervalAction
    {
        private bool _skip;

        protected readonly object Sender;
        protected readonly string ActionName;

        public WaitForAction(object sender, string actionName)
        {
            Sender = sender;
            ActionName = actionName;
            // CreateHandler is virtual and runs here, before a derived constructor body, so an
            // override must not read derived fields while building the handler.
            SubscribeForAction();
        }

        protected virtual MulticastDelegate CreateHandler()
        {
            Action handler = (Action)WeakEventHandler.Make<object, WaitForAction>(Sender, this,
                (act) => act.StopWait(),
                (sender, e) => UnsubscribeFromAction(sender, ActionName, e)
            );

            return handler;
        }

        protected void StopWait()
        {
            _skip = true;
        }

        protected override bool Finished()
        {
            return _skip;
        }

        protected MulticastDelegate SubscribeForAction()
        {
            // With no sender or no event name nothing is subscribed, and the action never finishes
            // on its own.
            if (Sender == null || string.IsNullOrEmpty(ActionName))
                return null;

            MulticastDelegate handler = CreateHandler();            

            EventInfo evenInfo = Sender.GetType().GetRuntimeEvent(ActionName);
            // A missing event or a rejected handler type lands in the catch and yields null.
            try
            {
                evenInfo.AddMethod.Invoke(Sender,
                    new object[] { handler });
            }
            catch
            {
                handler = null;
            }

            return handler;
        }

        protected static void UnsubscribeFromAction(object obj, string actionName, MulticastDelegate action)
        {
            if (action == null)
                return;

            EventInfo evenInfo = obj.GetType().GetRuntimeEvent(actionName);
            try
            {
                evenInfo.RemoveMethod.Invoke(obj,
                    new Object[] { action });
            }
            catch
            {
            }
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
        }
    }
}

/*
 * Keeps a list of interruptible actions. When a SkipAnimationEvent arrives, it interrupts each of
 * them and empties the list. Any other event goes to the base component's handler.
 */
using System.Collections.Generic;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents
{
    public class FinishAnimationComponent : SlotComponentBase
    {
        private readonly List<WrappedSkipableAction> _skippableActions;

        public FinishAnimationComponent()
            : base()
        {
            this._skippableActions = new List<WrappedSkipableAction>();
        }

        public void AddActionToSkip(WrappedSkipableAction action)
        {
            // Null is dropped here, so SkipActions can call Interrupt on every entry without
            // checking.
            if (null != action)
            {
                this._skippableActions.Add(action);
            }
        }

        public void ClearActions()
        {
            this._skippableActions.Clear();
        }

        private void SkipActions()
        {
            if (this._skippableActions.Count > 0)
            {
                foreach (var skipableAction in this._skippableActions)
                {
                    skipableAction.Interrupt();
                }
            }

            // Clearing after interrupting means a second skip event finds an empty list and
            // interrupts nothing again.
            this.ClearActions();
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is SkipAnimationEvent)
            {
                SkipActions();
                return true;
            }
            else
            {
                return base.HandleEvent(e);
            }
        }
    }
}

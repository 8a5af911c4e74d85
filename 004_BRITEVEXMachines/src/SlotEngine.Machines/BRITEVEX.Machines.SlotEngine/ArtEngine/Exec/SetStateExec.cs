/*
 * Builds the interval action that switches a ControlNode's state machine to a named state. If the
 * condition fails or the resource is not found, it returns a zero-length empty action and the
 * sequence carries on. The state name goes through ModifyName and then GetCalcText against the
 * message. With waiting on, a WaitStateAction is returned and linked to the context's
 * cancellation: cancelling ends the wait, and once the wait is done both handlers are removed.
 */
using System;
using Evtero.Actions.Interval;
using Evtero.Fsm;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class SetStateExec : BaseActionExec
    {
        private readonly string _resId;
        private readonly string _state;
        private readonly bool _isWait;
        private readonly string _condition;
                
        public SetStateExec(string condition, string resId, string state, bool isWait)
        {
            _condition = condition;
            _resId = resId;
            _state = state;
            _isWait = isWait;
        }

        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            if(!_condition.GetCondition(context.Message))
                return new EmptyIntervalAction(0);
            var res = GetResource<ControlNode>(_resId, context.Message);
            if (res == null)
            {
                return new EmptyIntervalAction(0);
            }
            var state = _state.ModifyName(context.Message).GetCalcText();
            if (_isWait)
            {
                // StateMachine is read through a lambda, so the node's state machine is fetched
                // when the action runs rather than now.
                var waitAction = new WaitStateAction(state, new StateMachineSource(() => res.StateMachine));
                Action onCancelled = () => waitAction.End();
                Action onDone = null;
                // onDone is declared before it is assigned so that the lambda can unsubscribe
                // itself from Done.
                onDone = () =>
                {
                    waitAction.Done -= onDone;
                    context.CancellationContext.Cancelled -= onCancelled;
                };
                waitAction.Done += onDone;
                context.CancellationContext.Cancelled += onCancelled;
                return waitAction;
            }
            else
            {
                return new ChangeStateAction(state, () => res.StateMachine);
            }
        }

        public override string ToString()
        {
            return base.ToString() + $" resId:{_resId} state:{_state} cond:{_condition} isWait:{_isWait} ";
        }
    }
}

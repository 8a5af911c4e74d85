/*
 * Reads a start value, an end value and a speed from an XML node for executors that animate
 * between two points; derived containers evaluate `StartValue` and `EndValue` later against a
 * message context.
 */
using Evtero;
using MinigameEngine.Infrastructure.Executor.Extensions;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public abstract class StartEndExecuteContainer : ActionExecuteContainer
    {
        public string StartValue;
        public string EndValue;
        protected double Speed;

        protected StartEndExecuteContainer(ExecuteType type) : base(type)
        {
        }

        public override void Load(XmlNode element)
        {
            base.Load(element);
            StartValue = element.GetAttributeAsString("startValue");
            EndValue = element.GetAttributeAsString("endValue");
            // 1 is passed as the second argument; `MoveExecuteContainer` raises animation progress
            // to this power, so 1 is linear and 2 turns a progress of 0.5 into 0.25.
            Speed = element.GetAttributeAsDouble("speed", 1);
        }
    }
}

/*
 * Event arguments carrying one object, set only through the constructor.
 */
using System;

namespace MinigameEngine.Infrastructure.Executor
{
    public class ExecuteArgs : EventArgs
    {
        public ExecuteArgs(object element)
        {
            Element = element;
        }

        public object Element { get; private set; }
    }
}

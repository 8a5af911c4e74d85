/*
 * Maps each `ExecuteType` value to a new, unconfigured container instance, one fresh object per
 * call. Callers are expected to configure the returned container afterwards, for example through
 * its `Load` method. The switch has ten cases, and each case builds a different container class.
 */
using System;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public static class ExecuteFactory
    {
        public static IExecuteContainer CreateContainer(ExecuteType type)
        {
            switch (type)
            {
                case ExecuteType.EmptyAction:
                    return new EmptyActionExecuteContainer();
                case ExecuteType.ComponentAction:
                    return new ComponentExecuteContainer();
                case ExecuteType.IncrementAction:
                    return new IncrementTextExecuteContainer();
                case ExecuteType.MoveElementAction:
                    return new MoveExecuteContainer();
                case ExecuteType.DynamicAction:
                    return new DynamicExecuteContainer();
                case ExecuteType.Sound:
                    return new SoundExecuteContainer();
                case ExecuteType.AddComponentAction:
                    return new AddElementExecuteContainer();
                case ExecuteType.RemoveComponentAction:
                    return new RemoveElementExecuteContainer();
                case ExecuteType.RotateElementAction:
                    return new RotateExecuteContainer();
                case ExecuteType.ComponentTransition:
                    return new ComponentTransitionExecuteContainer();
            }

            // Reached for any `ExecuteType` without a case above, including values cast from
            // integers that have no named member, so adding an enum member without a case here
            // makes creation throw.
            throw new ArgumentOutOfRangeException("type");
        }
    }
}

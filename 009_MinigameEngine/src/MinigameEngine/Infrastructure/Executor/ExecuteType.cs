/*
 * Kinds of execute entries, from state changes and element moves to sounds and adding or removing
 * components.
 */
namespace MinigameEngine.Infrastructure.Executor
{
    public enum ExecuteType
    {
        State,
        EmptyAction,
        ComponentAction,
        ComponentTransition,
        IncrementAction,
        MoveElementAction,
        RotateElementAction,
        DynamicAction,
        Sound,
        AddComponentAction,
        RemoveComponentAction
    }
}

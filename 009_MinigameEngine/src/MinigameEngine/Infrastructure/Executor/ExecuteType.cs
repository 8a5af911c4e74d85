namespace MinigameEngine.Infrastructure.Executor
{
    /// <summary>The kind of an action in a round's Execute section (the "type" attribute; none means State). See ExecuteFactory.</summary>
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

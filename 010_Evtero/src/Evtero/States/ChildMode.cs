namespace Evtero.States
{
    /// <summary>How a state runs its children: one at a time (switched by transitions) or all together.</summary>
    public enum ChildMode
    {
        Exclusive,
        Parallel,
    }
}

namespace SYDENOR.Common
{
    /// <summary>What changed in an observable collection.</summary>
    public enum CollectionChangedActions
    {
        Insert,
        Remove,
        Replace,
        Move,
        Clear,
    }
}

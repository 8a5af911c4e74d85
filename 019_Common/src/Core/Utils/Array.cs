namespace Core.Utils
{
    /// <summary>One shared empty array per element type (for fields and results with nothing in them).</summary>
    public static class Array<T>
    {
        public static readonly T[] Empty = new T[0];
    }
}

namespace SYDENOR.Common.Utils
{
    // One shared empty array per element type, for calls that take an array and have nothing to pass.
    public static class EmptyArray<T>
    {
        public static readonly T[] Instance = new T[0];
    }
}

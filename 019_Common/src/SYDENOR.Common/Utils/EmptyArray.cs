/*
 * One cached zero-length array per element type, shared instead of allocated.
 */
namespace SYDENOR.Common.Utils
{
    public static class EmptyArray<T>
    {
        public static readonly T[] Instance = new T[0];
    }
}

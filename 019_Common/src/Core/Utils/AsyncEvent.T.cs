/*
 * Generic async event that adds nothing to its base class.
 */
namespace Core.Utils
{
    public class AsyncEvent<T> : SYDENOR.Common.Utils.AsyncEvent<T>
    {
    }
}

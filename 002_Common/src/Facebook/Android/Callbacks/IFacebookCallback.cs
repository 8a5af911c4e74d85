/*
 * Lets callers await the outcome of a callback through a task.
 */
using System.Threading.Tasks;

namespace Facebook.Android.Callbacks
{
    public interface IFacebookCallback<T>
    {
        Task<T> Result { get; }
    }
}

/*
 * Wraps an async delay given in milliseconds; the token defaults to new CancellationToken(), which
 * can never be cancelled.
 */
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.Time
{
    public interface IDelayWrapper
    {
        Task Delay(int millisecondsDelay, CancellationToken token = new CancellationToken());
    }
}

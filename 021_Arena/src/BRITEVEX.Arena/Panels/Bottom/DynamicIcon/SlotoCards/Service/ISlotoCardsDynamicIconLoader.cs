/*
 * Declares an asynchronous, cancellable load that reports success or failure as a bool.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Service
{
    public interface ISlotoCardsDynamicIconLoader
    {
        Task<bool> Load(CancellationToken token);
    }
}

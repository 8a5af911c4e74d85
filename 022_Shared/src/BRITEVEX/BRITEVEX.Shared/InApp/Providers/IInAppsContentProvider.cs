/*
 * Content source for in-app messages. CanProvide tells whether this provider handles a message,
 * Get returns its content as a Stream and can be cancelled, and Clear takes no arguments.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Shared.InApp.Providers
{
    public interface IInAppsContentProvider
    {
        bool CanProvide(UserMessageModel inApp);
        Task<Stream> Get(UserMessageModel inApp, CancellationToken cancellationToken);
        void Clear();
    }
}

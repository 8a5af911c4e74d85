/*
 * Returns a web image node for a URL asynchronously, taking a cancellation token and a loading
 * timeout.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public interface IWebImageNodeProvider
    {
        Task<WebImageNode> GetNodeWithImage(string url, CancellationToken token, TimeSpan loadingTimeout);
    }
}

/*
 * Asynchronously supplies a user agent string.
 */
using System.Threading.Tasks;

namespace SYDENOR.Common.Env
{
    public interface IUserAgentProvider
    {
        Task<string> GetUserAgent();
    }
}

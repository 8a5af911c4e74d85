using System.Threading.Tasks;

namespace SYDENOR.Common.Env
{
    /// <summary>The User-Agent the app's own HTTP requests send (the platform's browser agent).</summary>
    public interface IUserAgentProvider
    {
        Task<string> GetUserAgent();
    }
}

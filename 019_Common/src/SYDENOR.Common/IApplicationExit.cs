using System.Threading.Tasks;

namespace SYDENOR.Common
{
    /// <summary>Asks the player whether to leave the app; true when the app should exit.</summary>
    public interface IApplicationExit
    {
        Task<bool> PromptExit();
    }
}

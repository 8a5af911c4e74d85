/*
 * Asks to exit the application and awaits a bool answer.
 */
using System.Threading.Tasks;

namespace SYDENOR.Common
{
    public interface IApplicationExit
    {
        Task<bool> PromptExit();
    }
}

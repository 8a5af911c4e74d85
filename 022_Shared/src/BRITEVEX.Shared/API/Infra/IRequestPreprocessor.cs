/*
 * Pre-request step: ShouldRun reports whether it applies, and Run performs it asynchronously.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.API.Infra
{
    public interface IRequestPreprocessor
    {
        bool ShouldRun();

        Task Run();
    }
}

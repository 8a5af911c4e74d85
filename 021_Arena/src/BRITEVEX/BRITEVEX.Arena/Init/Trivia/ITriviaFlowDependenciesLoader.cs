/*
 * Asynchronous, cancellable loader for trivia flow dependencies that returns a boolean result.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Init.Trivia {
    public interface ITriviaFlowDependenciesLoader {
        Task<bool> Load(CancellationToken cancellationToken);
    }
}

/*
 * Produces challenge rules text from a model, either plain or with a target placeholder,
 * cancellable by a token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BRITEVEX.ChallengeRules.API
{
    public interface IChallengeRulesProvider
    {
        Task<string> Get(ChallengeRulesModel model, CancellationToken token);

        Task<string> GetWithTargetPlaceHolder(ChallengeRulesModel model, CancellationToken token);
    }
}

/*
 * Contravariant in TResponse, so a predicate over a base type can serve derived responses.
 */
namespace SM.MinigameCore.Contracts
{
    public interface IMiniGameStatePredicate<in TResponse>
    {
        bool Evaluate(TResponse response);
    }
}

/*
 * Handle returned by PlayIconAnimation; callers poll IsReady to learn its state.
 */
namespace BRITEVEX.AnimationBuilder.Contracts
{
    public interface IExecutionToken
    {
        bool IsReady { get; }
    }
}

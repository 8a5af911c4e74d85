namespace BRITEVEX.AnimationBuilder.Contracts
{
    /// <summary>
    /// Handed back when an animation is started on request: IsReady turns true once it has played.
    /// </summary>
    public interface IExecutionToken
    {
        bool IsReady { get; }
    }
}

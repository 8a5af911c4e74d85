namespace SM.MinigameCore.Contracts
{
    // Tells from a mini game's server response whether the game is in a given state (new game, restore...).
    public interface IMiniGameStatePredicate<in TResponse>
    {
        bool Evaluate(TResponse response);
    }
}

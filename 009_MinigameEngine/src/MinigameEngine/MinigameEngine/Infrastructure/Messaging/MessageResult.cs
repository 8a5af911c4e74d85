namespace MinigameEngine.Infrastructure.Messaging
{
    public enum MessageResult
    {
        StartAnimation,
        FinishAniamtion,
        Any,
        None,
        Win, 
        Lose,
        BigWin,
        Start,
        Finish,
        Restore,
        InitRound,
        Custom,
        Add,
        Remove
    }
}

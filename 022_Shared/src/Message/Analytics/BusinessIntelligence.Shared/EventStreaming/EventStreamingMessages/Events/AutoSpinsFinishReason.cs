namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    /// <summary>
    /// Auto spins finish reason.
    /// </summary>
    public enum AutoSpinsFinishReason
    {
        /// <summary>
        /// Undefined
        /// </summary>
        None,

        /// <summary>
        /// Stopped by bonus trigger
        /// </summary>
        Bonus,

        /// <summary>
        /// Stopped by bonus scatter
        /// </summary>
        Scatter,

        /// <summary>
        /// Stopped by out of money event
        /// </summary>
        OutOfMoney,
        
        /// <summary>
        /// Stopped by quit the machine event
        /// </summary>
        QuitTheMachine,
        
        /// <summary>
        /// Stopped by user interaction
        /// </summary>
        UserDecision,

        /// <summary>
        /// Stopped by auto spins count end
        /// </summary>
        AutoSpinEnded,

        UserStop,
        OutOfCoins,
        UserLogout,
        BonusGameMenu,
        BonusGameMain,
        Ended,
        scatter = Scatter,
        SpinUntilBonusTriggered = BonusGameMenu,
    }
}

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

        /// <summary>
        /// Stopped by user interaction (the stop button)
        /// </summary>
        UserStop,

        /// <summary>
        /// Stopped by out of coins / balance too low event
        /// </summary>
        OutOfCoins,

        /// <summary>
        /// Stopped by leaving the machine while auto spins ran
        /// </summary>
        UserLogout,

        /// <summary>
        /// Stopped by a scatter mini game (bonus game menu) in spin-until-bonus mode
        /// </summary>
        BonusGameMenu,

        /// <summary>
        /// Stopped by the bonus game in spin-until-bonus mode
        /// </summary>
        BonusGameMain,

        /// <summary>
        /// Stopped by auto spins count end
        /// </summary>
        Ended,

        /// <summary>
        /// Stopped by bonus scatter (EnchantedOz's autospin names it so)
        /// </summary>
        scatter = Scatter,

        /// <summary>
        /// Stopped by a scatter mini game in spin-until-bonus mode (HippieHippo's autospin names it so)
        /// </summary>
        SpinUntilBonusTriggered = BonusGameMenu,
    }
}

namespace MinigameEngine.Infrastructure.Messaging
{
    ///<summary>
    /// Sharing message.
    ///</summary>
    public interface ISharingMessage
    {
        /// <summary>
        /// Is to be shared.
        /// </summary>
        bool IsShare { get; }
    }
}

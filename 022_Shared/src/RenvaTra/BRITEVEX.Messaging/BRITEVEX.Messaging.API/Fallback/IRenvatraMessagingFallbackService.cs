namespace BRITEVEX.Messaging.Fallback
{
    /// <summary>
    /// Provides ability to use rest adapter messenger to process messages when proper push-messenger is not available.
    /// This services awaits messages in general blocks of code and sends it to a messenger when appropriate. 
    /// </summary>
    public interface IRenvatraMessagingFallbackService
    {
        /// <summary>
        /// Starts fallback service
        /// </summary>
        void Start();
    }
}

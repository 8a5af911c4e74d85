namespace Browser.Ng.Dialogs
{
    /// <summary>The texts a browser dialog shows of its own (the game's language).</summary>
    public class DialogMessages
    {
        /// <summary>Shown with a retry button when the page could not be loaded.</summary>
        public string RetryMessage { get; set; }
    }
}

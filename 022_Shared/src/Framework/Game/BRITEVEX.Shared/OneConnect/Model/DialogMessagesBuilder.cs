/*
 * Builds dialog messages with only the retry text set, read from the localized resources on each
 * Build call.
 */
using Browser.Ng.Dialogs;
using BRITEVEX.TextResources;

namespace BRITEVEX.Shared.OneConnect.Model
{
    public class DialogMessagesBuilder
    {
        public DialogMessages Build()
        {
            var retryMessage = AppResources.One_Connect_Dialogue_Retry;

            return new DialogMessages
            {
                RetryMessage = retryMessage
            };
        }
    }
}

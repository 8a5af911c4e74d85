/*
 * Carries message ids to remove, a remove-all flag and new in-app messages.
 */
namespace BRITEVEX.InApp.API.Model.Dto
{
    public class UserMessageAsyncResponse
    {
        public long[] removeIds;
        public bool removeAll;
        public UserMessageModel[] inapps;
    }
}

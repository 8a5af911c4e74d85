/*
 * Request body for the user-details update; the sender overwrites both ids before sending.
 */
namespace BRITEVEX.Shared.API.Model.InApp
{
    public class InAppUserInfoDetailVO
    {
        public string user_id;
        public string sessionId;
        public string email;
        public string phone;
    }
}

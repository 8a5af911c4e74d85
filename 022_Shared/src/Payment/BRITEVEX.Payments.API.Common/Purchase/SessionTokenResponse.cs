/*
 * Response body that holds a single auth token string.
 */
namespace BRITEVEX.Payments.API.Model
{
    public class SessionTokenResponse
    {
        public string authToken;
    }
}

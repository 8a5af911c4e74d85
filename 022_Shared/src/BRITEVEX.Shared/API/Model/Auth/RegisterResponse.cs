/*
 * Register reply; unlike LoginResponse, the user and session ids are long here.
 */
namespace BRITEVEX.Shared.API.Model.Auth
{
    public class RegisterResponse
    {
        public long user_id;
        public long session_id;
        public string session_token;
    }
}

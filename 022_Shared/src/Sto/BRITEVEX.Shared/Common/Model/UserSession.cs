/*
 * Immutable pair of a session token and a refresh token, both fixed at construction.
 */
namespace BRITEVEX.Shared.Common.Model {

public class UserSession {
    public readonly string SessionToken;
    public readonly string RefreshToken;

    public UserSession(string sessionToken, string refreshToken) {
        SessionToken = sessionToken;
        RefreshToken = refreshToken;
    }
}

}

/*
 * Holds only a token's expires_in value as a whole number.
 */
namespace Facebook.Common.DTO
{
    // https://developers.facebook.com/docs/graph-api/reference/user/accounts/v2.2
    public class TokenInfoDto
    {
        public int expires_in;
    }
}

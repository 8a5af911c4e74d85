/*
 * Error payload: the key it refers to and a status code.
 */
namespace BRITEVEX.PersonalJackpots.API.Data
{
    public class ErrorInfoDto
    {
        public string Key;
        public StatusCodeDto StatusCode;
    }
}

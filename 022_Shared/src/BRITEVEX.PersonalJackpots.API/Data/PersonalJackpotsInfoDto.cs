/*
 * Response for one key: its status, its jackpots and the client info entries.
 */
namespace BRITEVEX.PersonalJackpots.API.Data
{
    public class PersonalJackpotsInfoDto
    {
        public string Key;
        public StatusCodeDto Status;
        public PersonalJackpotItemDto[] jackpots;
        public ClientInfoItemDto[] clientInfo;
    }
}

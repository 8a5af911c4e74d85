/*
 * Update payload: a key with the jackpot data for that key.
 */
namespace BRITEVEX.PersonalJackpots.API.Data
{
    public class UpdateInfoDto
    {
        public string Key;
        public PersonalJackpotItemDto[] JackpotsData;
    }
}

/*
 * Contract with a single asynchronous call that fetches personal jackpots state information for a
 * string key.
 */
using System.Threading.Tasks;
using BRITEVEX.PersonalJackpots.API.Data;

namespace BRITEVEX.PersonalJackpots.API
{
    public interface IPersonalJackpotsApi
    {
        Task<PersonalJackpotsInfoDto> GetPersonalJackpotsStateByKey(string key);
    }
}

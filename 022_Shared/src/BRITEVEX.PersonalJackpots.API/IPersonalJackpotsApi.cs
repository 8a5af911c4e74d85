using System.Threading.Tasks;
using BRITEVEX.PersonalJackpots.API.Data;

namespace BRITEVEX.PersonalJackpots.API
{
    // The personal jackpots' server: the state of the jackpots kept under a key (the game mode answers it itself,
    // PersonalJackpotGameModeApi).
    public interface IPersonalJackpotsApi
    {
        Task<PersonalJackpotsInfoDto> GetPersonalJackpotsStateByKey(string key);
    }
}

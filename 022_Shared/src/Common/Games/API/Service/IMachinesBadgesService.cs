/*
 * Fetches machine badges asynchronously as a list of integer and string pairs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BRITEVEX.Games.API.Service
{
    public interface IMachinesBadgesService
    {
        Task<List<System.Tuple<int, string>>> GetMachinesBadges();
    }
}

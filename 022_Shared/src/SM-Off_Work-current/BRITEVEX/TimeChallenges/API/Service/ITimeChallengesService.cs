/*
 * Declares asynchronous lookup of a challenge by feature string, and starting a challenge from its
 * model.
 */
using System.Threading.Tasks;
using BRITEVEX.TimeChallenges.API.Model;

namespace BRITEVEX.TimeChallenges.API.Service
{
    public interface ITimeChallengesService
    {
        Task<TimeChallengeInfoModel> Get(string feature);

        Task<TimeChallengeInfoModel> Start(TimeChallengeInfoModel model);
    }
}

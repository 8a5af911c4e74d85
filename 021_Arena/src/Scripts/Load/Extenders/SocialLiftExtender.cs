/*
 * Reads an integer array from the dynamic config key "social_lift:included_machines" and passes it
 * to the session's games collection, which updates its social-lift machines.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using DynamicConfig;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class SocialLiftExtender : TaskResultNodeBase
    {
        private GameSession _gameSession;
        private IDynamicConfig _dynamicConfig;
        
        public SocialLiftExtender(GameSession gameSession,
                                  IDynamicConfig dynamicConfig)
        {
            _gameSession = gameSession;
            _dynamicConfig = dynamicConfig;
        }
        
        /// <summary>
        /// All the work is done synchronously, and the method then returns a task that has already
        /// completed.
        /// </summary>
        private Task UpdateSocialLiftMachine()
        {
            var includeMachines = _dynamicConfig.GetArrayOf<int>("social_lift:included_machines");

            _gameSession.Games.UpdateSocialLiftMachine(includeMachines);

            return Task.FromResult(Task.CompletedTask);
        }

        public override async Task Execute()
        {
            await UpdateSocialLiftMachine();
        }
    }
}

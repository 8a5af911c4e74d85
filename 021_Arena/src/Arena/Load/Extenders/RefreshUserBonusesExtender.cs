/*
 * Adds a tasks-graph node that refreshes user bonuses once the game features model is available,
 * and can also run the same refresh directly as a task node through Execute.
 */
using SYDENOR.Common.Utils.TasksGraph;
using SYDENOR.Common.Utils.TaskResultNode;
using SM.Segmentation.Model;
using BRITEVEX.UserBonuses.API;
using System.Threading.Tasks;
using GameFeaturesModel = BRITEVEX.Shared.API.Model.Lobby.GameFeatures;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class RefreshUserBonusesExtender : TaskResultNodeBase,  IGraphBuilderExtender
    {
        private readonly IUserBonusService _userBonusService;

        public RefreshUserBonusesExtender(IUserBonusService userBonusService)
        {
            _userBonusService = userBonusService;
        }

        public void Register(TasksGraphBuilder graphBuilder)
        {
            // The node waits for the GameFeaturesModel result, and its own result is the task that
            // Refresh returns.
            graphBuilder.Node("Refresh User bonuses")
                .DependsOn<GameFeaturesModel>()
                .Result(f => _userBonusService.Refresh());
        }

        public override async  Task Execute()
        {
            await _userBonusService.Refresh();
        }
    }
}

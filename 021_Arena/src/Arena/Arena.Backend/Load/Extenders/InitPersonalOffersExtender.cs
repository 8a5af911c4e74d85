/*
 * Adds a load-graph node that waits for the GameFeatures value and then initializes the personal
 * offers service with it. This way offers start only after the features are known.
 */
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.PersonalOffers.Service;

using SYDENOR.Common.Utils.TasksGraph;

namespace BRITEVEX.Arena.Load.Extenders
{
    /// <summary>
    /// Компонент инициализации обработки личных акций
    /// </summary>
    public class InitPersonalOffersExtender : IGraphBuilderExtender
    {
        private readonly PersonalOffersService _personalOffersService;
        
        public InitPersonalOffersExtender(PersonalOffersService personalOffersService)
        {
            _personalOffersService = personalOffersService;
        }

        public void Register(TasksGraphBuilder graphBuilder)
        {
            // The node runs only after another node has produced GameFeatures, and its result
            // callback returns nothing.
            graphBuilder.Node("Init Personal Offers")
                .DependsOn<GameFeatures>()
                .Result(
                    (GameFeatures features) =>
                    {
                        InitializePersonalOffers(features);
                    });
        }

        private void InitializePersonalOffers(GameFeatures features)
        {
            _personalOffersService.Initialize(features);
        }
    }
}

/*
 * Wires the feature layer for a slot game with a composite total bet and a jackpot, on top of the
 * shared builder base. The constructor passes the shared services to the base and keeps the two
 * extra components itself. When the base asks for a feature initialization context, this class
 * supplies one that bundles game, scene, reel, sound, bet and event-bus state together with these
 * two components. Features then read all of it from that single object.
 */
using EventBus;
using Evtero.Utils;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Interfaces;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    public class FeatureBuilderComponent : FeatureBuilderComponentBase
    {
        /// <summary>
        /// Kept here and not in the base, so that CreateFeatureInitializeContext can hand it on to
        /// features.
        /// </summary>
        protected readonly ICompositeTotalBet TotalBetComponent;
        protected readonly IJackpot JackpotComponent;

        public FeatureBuilderComponent(Evtero.Game game, BetManager betManager, IStartGameConfig startGameConfig,
            AnimationPlayerComponent animationPlayerComponent, PromotionsRepositoryComponent promotionsRepositoryComponent,
            ICompositeTotalBet totalBetComponent, IJackpot jackpotComponent, IEventBusSubscriber eventBusSubscriber, IEventBusPublisher eventBusPublisher,
            ReelConfigComponent reelConfigComponent) : base(game, betManager, startGameConfig, animationPlayerComponent,
            promotionsRepositoryComponent, eventBusSubscriber, eventBusPublisher, reelConfigComponent)
        {
            TotalBetComponent = totalBetComponent;
            JackpotComponent = jackpotComponent;
        }

        /// <summary>
        /// Builds the context from the base's current GameEnvironment, Scenes, StartGameResponse
        /// and Params, and passes this component in as the builder. The argument order must match
        /// the FeatureInitializeContext constructor, because many of the neighbouring parameters
        /// share a type.
        /// </summary>
        protected override IFeatureInitializeContext CreateFeatureInitializeContext()
        {
            return new FeatureInitializeContext(Game, MachinesUIFactory, SceneFactory, GameEnvironment.SlotState, GameEnvironment.ReelEngine, GameEnvironment.GameConfig,
                GameEnvironment.RootScene, GameEnvironment.Sounds, Scenes.FeatureTopMost, Scenes.BottomPanelScene, GameEnvironment.SlotEventDispatcher, this, StartGameResponse, GameEnvironment.IconModel,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GameEnvironment.IconRenderObject, GameEnvironment.FreeSpinSoundModel, GameEnvironment.RegularSpinSoundModel, Params, BetManager, StartGameConfig,
                GameEnvironment.TickableObject, PromotionsRepositoryComponent, TotalBetComponent, JackpotComponent, OfflineModeOptions, EventBusPublisher);
        }
    }
}

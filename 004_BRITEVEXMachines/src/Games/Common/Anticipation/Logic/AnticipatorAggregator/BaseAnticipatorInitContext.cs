/*
 * Gathers into one read-only object everything needed to set up anticipators: resource configs,
 * two reference anticipator render objects, per-field geometry, reel positions, the anticipator
 * holder and scene source nodes, and the slot event dispatcher. The constructor only assigns each
 * argument to its field, without checks, so nulls pass through unchanged.
 */
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.ReferenceAnticipators;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.SlotEventDispatcher;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic
{
    /// <summary>
    ///     Контекст создания обладает всеми данными необходимыми для передачи в
    ///     AnticipatorPredicatesAggregatorContext, в котором бутет сохранены все данные по расчету
    /// </summary>
    public class BaseAnticipatorInitContext
    {
        /// <summary>
        /// One entry per anticipator binding; see AnticipationResourceConfig for the id, game field
        /// and reel indexes.
        /// </summary>
        public readonly IReadOnlyList<AnticipationResourceConfig> AnticipationResourceConfigs;
        public readonly ReferenceAnticipatorsRenderObject ReferenceAnticipatorsRenderObject;
        public readonly ReferenceAnticipatorsRenderObject ReferenceBackgroundAnticipatorsRenderObject;
        /// <summary>
        /// Reel counts per game field, looked up by GameFieldIndex on each model.
        /// </summary>
        public readonly IReadOnlyList<GameFieldGeometryModel> GameFieldGeometryModel;
        public readonly PositionOnReelsDto PositionOnReelsDto;
        public readonly AbstractNode AnticipatorHolder;
        public readonly AbstractNode SceneObjectSource;
        public readonly ISlotEventDispatcher EventDispatcher;

        /// <summary>
        /// Lists and nodes are kept by reference, so later changes the caller makes to them are
        /// seen through this context.
        /// </summary>
        public BaseAnticipatorInitContext(
            IReadOnlyList<AnticipationResourceConfig> anticipationResourceConfigs,
            ReferenceAnticipatorsRenderObject referenceAnticipatorsRenderObject,
            ReferenceAnticipatorsRenderObject referenceBackgroundAnticipatorsRenderObject,
            IReadOnlyList<GameFieldGeometryModel> gameFieldGeometryModel,
            PositionOnReelsDto positionOnReelsDto,
            AbstractNode anticipatorHolder,
            AbstractNode sceneObjectSource,
            ISlotEventDispatcher eventDispatcher)
        {
            AnticipationResourceConfigs = anticipationResourceConfigs;
            ReferenceAnticipatorsRenderObject = referenceAnticipatorsRenderObject;
            ReferenceBackgroundAnticipatorsRenderObject = referenceBackgroundAnticipatorsRenderObject;
            GameFieldGeometryModel = gameFieldGeometryModel;
            PositionOnReelsDto = positionOnReelsDto;
            AnticipatorHolder = anticipatorHolder;
            SceneObjectSource = sceneObjectSource;
            EventDispatcher = eventDispatcher;
        }
    }
}

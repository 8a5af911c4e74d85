/*
 * Creates the game's action plan builder when the component initializes and stores it in
 * GameEnvironment.ActionPlanBuilder, with an empty animation name, a wild enumerator built with 1,
 * and fixed exclusion lists.
 */
using System.Collections.Generic;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game283
{
    public class DragonWaysActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // The six lists follow the constructor order: line exclusions for regular, free and
            // gift spins, then animation exclusions for the same three modes. So only free and
            // gift spins exclude icon animations, for ids 0 to 12.
            GameEnvironment.ActionPlanBuilder = new DragonWaysActionPlanBuilder(
                GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                (FastString)"",
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(1),
                GameEnvironment.SlotState,
                GameEnvironment.RootScene,
                GameEnvironment.RegularSpinSoundModel,
                GameEnvironment.FreeSpinSoundModel,
                _emptyList,
                _emptyList,
                _emptyList,
                _emptyList,
                _allIcons,
                _allIcons
            );
        }

        /// <summary>
        /// Both lists are shared by several parameters and filled by field initializers, so they
        /// exist before OnInitialize runs.
        /// </summary>
        readonly List<int> _allIcons = new List<int>{0,1,2,3,4,5,6,7,8,9,10,11,12};
        readonly List<int> _emptyList = new List<int>(0);
    }
}

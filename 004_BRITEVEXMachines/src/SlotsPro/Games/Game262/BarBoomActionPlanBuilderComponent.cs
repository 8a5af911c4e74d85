/*
 * Installs a BarBoomActionPlanBuilder as the game's action plan builder when the component
 * initializes. The fireworks component and event aggregator come in through the constructor and go
 * into the builder, along with the slot state. The builder uses these to gate and run the
 * fireworks effect and to block the bottom panel and cheat area while it plays. The wild
 * enumerator is sized from Params.WildSize.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using ReelsEngine.Sounds;
using ReelsEngine.BaseGame.ReelNetAPI.Result;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.Initializers;

using BRITEVEX.Machines.Slots.Components.Params;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Shared.Common;
using Evtero;
using Evtero.Actions;
using BRITEVEX.Machines.Slots.Games.Game246;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
    internal class BarBoomActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        private readonly BarBoomFireworksComponent _fireworksComponent;
        private readonly MachinesEventAggregator _aggregator;

        /// <summary>
        /// Both dependencies are kept only so OnInitialize can hand them to the builder.
        /// </summary>
        public BarBoomActionPlanBuilderComponent(BarBoomFireworksComponent fireworksComponent, MachinesEventAggregator aggregator)
        {
            _fireworksComponent = fireworksComponent;
            _aggregator = aggregator;
        }

        protected override void OnInitialize()
        {
            // The empty FastString is passed as the animation name, and the slot state lets the
            // builder check free-spin and autospin mode when it builds plans.
            GameEnvironment.ActionPlanBuilder = new BarBoomActionPlanBuilder(
                GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                (FastString)string.Empty,
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(Params.WildSize),
                GameEnvironment.SlotState,
                _fireworksComponent,
                _aggregator
                
                );
        }
    }
}

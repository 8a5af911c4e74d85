/*
 * Installs a RushForRichesWildActionPlanBuilder as the game environment's action plan builder when
 * the component initializes, so its stop and win-line plans are the ones used. It takes the reel
 * engine, line model, line renderer and the anticipator, wild and feature activators from the
 * environment, and the wild and scatter icon lists from the component parameters.
 */
using ReelsEngine.Lines;
using BRITEVEX.Machines.CommonSlots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.StateMachine.Actions;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Commands;
using ReelsEngine.Common.Animation;
using ReelsEngine.ReelsSceneObjects;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Common;
using Evtero.Scene;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.Common;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Gaming.Commands;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Slots.Games.Game36
{
    public class RushForRichesWildActionPlanBuilderComponent : RegularWildActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // The base OnInitialize is not called. This assignment is the only setup done here.
            GameEnvironment.ActionPlanBuilder = new RushForRichesWildActionPlanBuilder(
                GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                "",
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(1));
        }
    }
}

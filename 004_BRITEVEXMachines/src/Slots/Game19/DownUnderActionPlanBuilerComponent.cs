/*
 * Replaces the base component's wiring so the environment's action plan builder is a
 * DownUnderActionPlanBuiler. The constructor arguments are the same as the regular wild builder's:
 * environment services, Params icon lists, an empty animation name and a BaseWildEnumerator(1).
 * The scatter animation component of this game casts the builder it receives to this type.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using Evtero;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Games.Common;
using static BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BonusWheel;

namespace BRITEVEX.Machines.Slots.Games.Game19
{    
    class DownUnderActionPlanBuilerComponent : RegularWildActionPlanBuilderComponent
    {
       
        protected override void OnInitialize ()
        {
            // The base OnInitialize is not called, so this assignment is the only builder set up
            // by this component.
            GameEnvironment.ActionPlanBuilder = new DownUnderActionPlanBuiler(GameEnvironment.ReelEngine,
                                                                             GameEnvironment.LineModel,
                                                                             GameEnvironment.LineRenderObject,
                                                                             (FastString)string.Empty,
                                                                             GameEnvironment.AnticipatorActivator,
                                                                             GameEnvironment.WildActivator,
                                                                             GameEnvironment.FeatureActivator,
                                                                             Params.WildIcons,
                                                                             Params.ScatterIcons,
                                                                             new BaseWildEnumerator(1));
        }
       
    }
}

using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.SoundData;
using ReelsEngine.Configuration;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.ActionPlans;
using Evtero;
using Evtero.Scene;
using Evtero.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using static BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans;

using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using BRITEVEX.Machines.Slots.Components.BonusWheel;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class RegularWildActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize ()
        {
            GameEnvironment.ActionPlanBuilder = new RegularWildActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, (FastString)string.Empty, GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1));
        }
    }
}

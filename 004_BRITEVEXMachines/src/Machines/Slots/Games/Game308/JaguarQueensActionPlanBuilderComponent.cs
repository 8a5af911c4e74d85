/*
 * At initialization, installs the Game308 action plan builder into the game environment. It wires
 * in the shared reel engine, line model, activators, icon model and slot parameters, plus a new
 * big-video activator built from the root scene, an empty animation name and a
 * BaseWildEnumerator(1).
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game308
{
  internal class JaguarQueensActionPlanBuilderComponent : ActionPlanBuilderComponent
  {
    protected override void OnInitialize()
    {
      var controller = new BigRenderTargetVideoActivator(GameEnvironment.RootScene);
      GameEnvironment.ActionPlanBuilder = new JaguarQueensActionPlanBuilder(GameEnvironment.ReelEngine,
        GameEnvironment.LineModel, GameEnvironment.LineRenderObject, "", GameEnvironment.AnticipatorActivator,
        GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons,
        new BaseWildEnumerator(1), Params.DoubleIcons, controller, Params, GameEnvironment.IconModel);
    }
  }
}

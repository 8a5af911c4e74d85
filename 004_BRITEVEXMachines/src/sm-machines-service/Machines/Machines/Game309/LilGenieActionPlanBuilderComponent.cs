/*
 * Installs the game's action plan builder into the shared GameEnvironment when the component
 * initializes. The constructor receives the scatter and free-spin minigame components, and
 * OnInitialize passes them to a new LilGenieActionPlanBuilder together with the environment's reel
 * engine, line model, renderer and activators and the wild and scatter lists from Params. Those
 * environment members must already be set when OnInitialize runs.
 */
namespace BRITEVEX.Machines.Slots.Games.Game309
{
    using BRITEVEX.Machines.Slots.Components;

    internal class LilGenieActionPlanBuilderComponent
        : ActionPlanBuilderComponent
    {
        private readonly LilGenieScatterMinigameComponent _minigameComponent;
        private readonly FreeSpinMinigameComponent _freeSpinMinigameComponent;
        public LilGenieActionPlanBuilderComponent(LilGenieScatterMinigameComponent minigameComponent,
                                                  FreeSpinMinigameComponent freeSpinMinigameComponent)
        {
            _minigameComponent = minigameComponent;
            _freeSpinMinigameComponent = freeSpinMinigameComponent;
        }

        protected override void OnInitialize()
        {
            // Any builder assigned earlier is replaced; the animation name is empty, and the wild
            // enumerator is built from Params.WildSize.
            GameEnvironment.ActionPlanBuilder = new LilGenieActionPlanBuilder(GameEnvironment.ReelEngine,
                                                                        GameEnvironment.LineModel,
                                                                        GameEnvironment.LineRenderObject,
                                                                        string.Empty,
                                                                        GameEnvironment.AnticipatorActivator,
                                                                        GameEnvironment.WildActivator,
                                                                        GameEnvironment.FeatureActivator,
                                                                        Params.WildIcons,
                                                                        Params.ScatterIcons,
                                                                        new ReelsEngine.BaseWildEnumerator(Params.WildSize),
                                                                        _minigameComponent,
                                                                        _freeSpinMinigameComponent);
        }
    }
}

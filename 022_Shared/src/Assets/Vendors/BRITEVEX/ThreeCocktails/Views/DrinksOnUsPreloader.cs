/*
 * Loading overlay for the cocktail minigame, bound to a shared scene resource.
 * InitializeComponents resolves the loader nodes by id. The show and fade-out methods post events
 * to the loader's state machine, and Hide returns a task for the fade-out so callers can await it.
 * The attached landscape-tracking behavior is activated as soon as it is attached.
 */
using Evtero.Content;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Behaviors;
using System.Threading.Tasks;
using Evtero.Ext;

namespace BRITEVEX.Shared.DrinksOnUs.Views
{
    [SceneResource("CocktailBonusMinigameLoader/sceneLoader@.object", ScreenConstructor.SharedCM)]
    public class DrinksOnUsPreloader : UIControlV3,
        ISceneBehaviorTarget<TrackLandscapeBehavior>,
        ISceneBehaviorSetup<TrackLandscapeBehavior>
    {
        public ControlNode _loader;
        public ContainerNode _shaker;
        public BitmapTextNode _txtLoader;
        public ControlNode _shakershaker;

        public DrinksOnUsPreloader(ContainerNode node, IHierarchicContentManager contentManager)
            : base(node, contentManager)
        {
        }

        public Task Hide()
        {
            // Returns the task from posting the fade-out event, so callers can await it.
            return _loader.PostStateMachineEventAsync("ShowFadeOut");
        }

        #region State machine actions

        #region Behaviors

        public void AttachBehavior(TrackLandscapeBehavior behavior)
        {
            base.AttachBehavior(behavior);
            behavior.Activate();
        }

        public void SetupBehavior(TrackLandscapeBehavior behavior)
        {
            // A zero duration applies landscape changes without a transition.
            behavior.Duration = 0f;
        }

        #endregion
        
        #region Loader methods

        public void Loader_ShowFadeIn()
        {
            _loader.PostStateMachineEvent("ShowFadeIn");
        }

        public void Loader_ShowFadeOut()
        {
            _loader.PostStateMachineEvent("ShowFadeOut");

        }
        #endregion

        #endregion


        #region Components

        protected override void InitializeComponents()
        {
            // Both the container and the inner control use the id "shaker". The nested lookup from
            // _shaker separates them, and all fields are assigned before the base initialization
            // runs.
            _loader = _sceneObject.FindById<ControlNode>("Loader");
            _shaker = _loader.FindById<ContainerNode>("shaker");
            _txtLoader = _loader.FindById<BitmapTextNode>("txtLoader");
            _shakershaker = _shaker.FindById<ControlNode>("shaker");
            base.InitializeComponents();
        }
        #endregion
    }
}

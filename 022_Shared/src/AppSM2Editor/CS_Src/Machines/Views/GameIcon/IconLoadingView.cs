/*
 * View for a game icon's loading indicator. It finds the Loading child by id during component
 * initialization, and Loading_Default later posts a "default" event to that child's state machine.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    [SceneResource("MachineBadges/sceneLoading@.object", ScreenConstructor.Default)]
    [RemoteSceneResource("MachineIcons/sceneLoading@.object", ScreenConstructor.Default)]
    public class IconLoadingView : UIControl
    {
        #region Children Properties

        protected SceneObject _loading;

        #endregion

        public IconLoadingView(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }


        public void Loading_Default()
        {
            _loading.StateMachine.PostEvent(new ParamEvent<FastString>("default"));

        }
        protected override void InitializeComponents()
		{
			_loading = _sceneObject.FindById<SceneObject>("Loading");
            
			base.InitializeComponents();
		}
    }
}

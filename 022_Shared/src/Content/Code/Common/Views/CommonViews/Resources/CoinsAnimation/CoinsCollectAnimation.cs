/*
 * UI control for a scene resource with a money animation and a money sound, switched by posting
 * named events to their state machines. InitializeComponents finds both nodes by id before base
 * initialisation, and the On, Off and Play methods need it to have run first.
 */
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.CommonViews.CoinsAnimation
{
    [SceneResource("Coins/Indication/sceneRestoreYouBalance@.object", ScreenConstructor.SharedCM)]
    public class CoinsCollectAnimation : UIControlV3 {

        /// <summary>
        /// Public fields set by InitializeComponents and null until it runs.
        /// </summary>
        public ControlNode _money;
        public ControlNode _sound_money;

        public CoinsCollectAnimation(ContainerNode rootNode, Evtero.Content.IHierarchicContentManager contentManager) : base(rootNode, contentManager) {}

        public void Money_Off() {
            _money.PostStateMachineEvent("off");
        }
        public void Money_On() {
            _money.PostStateMachineEvent("on");
        }

        public void Sound_money_Off() {
            _sound_money.PostStateMachineEvent("off");
        }
        public void Sound_money_Play() {
            _sound_money.PostStateMachineEvent("play");
        }

        protected override void InitializeComponents() {
            _money = _sceneObject.FindById<ControlNode>("money");
            _sound_money = _sceneObject.FindById<ControlNode>("sound_money");

            base.InitializeComponents();
        }
    }
}

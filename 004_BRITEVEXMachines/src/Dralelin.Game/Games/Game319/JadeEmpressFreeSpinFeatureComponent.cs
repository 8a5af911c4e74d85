/*
 * Shows the free-spin multiplier popup above the scene. OnInitialize builds the popup resource and
 * adds a render object to the root scene, and CreateMultiplierAction uses both, so it must run
 * after initialization.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game319
{
    class JadeEmpressFreeSpinFeatureComponent : SlotComponentBase
    {
        private const string FsPopupPath = "fs_popup/fs_popup.object";
        private const string PlayState = "play";

        private JadeEmpressFeatureRenderObject _featureSceneObject;

        protected override void OnInitialize()
        {
            ResourceManager.Build<SceneObject>(FsPopupPath);
            _featureSceneObject = new JadeEmpressFeatureRenderObject(GameEnvironment.RootScene.Game, GameEnvironment.RootScene.ContentManager);
            GameEnvironment.RootScene.AddChild(_featureSceneObject);
            // The draw order is one above the highest present now, so the popup draws over
            // existing objects. Objects added later are not considered.
            _featureSceneObject.DrawOrder = GameEnvironment.RootScene.FindByType<SceneObject>().Select(o => o.DrawOrder).Max() + 1;
            _featureSceneObject.Model.Position = new Vector2D(0, 0);
        }

        /// <summary>
        /// Sets the text to X and the multiplier, attaches the popup and plays it. It then waits
        /// the play state length, resets the popup and detaches it. The wait is measured when the
        /// action is built, not when it runs.
        /// </summary>
        public AbstractIntervalAction CreateMultiplierAction(int multiplier)
        {
            var multiplierObject = ResourceManager.Get<SceneObject>(FsPopupPath);
            var multiplierPopup = multiplierObject.BFSearch<SceneObject>("fs_popup");

            return new SeriesAction(
                new FuncAction(() =>
                {
                    multiplierPopup.BFSearch<TextSceneObject>("popup_mult_text").Text = $"X{multiplier}";
                    _featureSceneObject.FeatureObject = multiplierPopup;
                    multiplierPopup.PostStateMachineEvent(PlayState);
                }),
                new EmptyAction().WithDuration(multiplierPopup.FindStateDuration(PlayState)),
                new FuncAction(() =>
                {
                    multiplierPopup.PostStateMachineEvent("default");
                    _featureSceneObject.FeatureObject = null;
                    multiplierPopup = null;
                    multiplierObject = null;
                })
                );
        }
    }
}

/*
 * Drives a plain bottom-bar feature icon shared by several scene files. It binds the icon button
 * and its label by id, forwards button clicks through Clicked, and switches between enabled and
 * disabled looks by pairing the button's Disabled flag with a state machine event.
 */
#region Using Statements

using System;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.CommonViews.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;

#endregion

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views {
    [SceneResource("BottomBar/Icons/sceneScoreboardIcon.object", ScreenConstructor.DefaultConstructor)]
    [MultiSceneResource(SceneVersion.V3, "BottomBar/Icons/sceneSlotoClassicsIcon.object",
        "BottomBar/Icons/sceneScoreboardIcon.object", "BottomBar/Icons/sceneBoostersIcon.object")]
    public class SimpleFeatureIconView : UIControlV3 {
        #region Scene Elements

        public ButtonNode _iconBtn;
        public BitmapTextNode _txtLeaderboard;

        #endregion
        #region Fsm Events

        public event Action Clicked = delegate { };

        #endregion

        public SimpleFeatureIconView(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager) {
            _iconBtn.Clicked += () => Clicked();
            // Copies the button's bounds onto the control. This relies on InitializeComponents
            // having bound _iconBtn before the constructor body runs.
            BoundingRect = _iconBtn.BoundingRect;
        }

        public void SetEnableState() {
            _iconBtn.Disabled = false;
            IconBtn_Up();
        }

        /// <summary>
        /// Sets the flag and posts disable together, so blocked input and the visible state change
        /// at once. SetEnableState undoes both.
        /// </summary>
        public void SetDisableState() {
            _iconBtn.Disabled = true;
            IconBtn_Disable();
        }

        #region View Methods

        public void IconBtn_Up() {
            _iconBtn.PostStateMachineEvent("up");
        }

        public void IconBtn_Disable() {
            _iconBtn.PostStateMachineEvent("disable");
        }
        #endregion
        protected override void InitializeComponents() {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _txtLeaderboard = _iconBtn.FindById<BitmapTextNode>("txtLeaderboard");

            base.InitializeComponents();
        }
    }
}

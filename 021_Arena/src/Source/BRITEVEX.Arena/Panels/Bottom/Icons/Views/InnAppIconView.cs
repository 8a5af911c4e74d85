/*
 * Wraps a bottom-bar icon button whose face is supplied at runtime. SetContent puts a caller's
 * node into the BtnPlaceholder inside the button, and clicks are re-raised as IconClicked.
 */
using System;
using ContentSystem.Scenes;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Views
{
    [SceneResource("BottomBar/Icons/sceneInnAppIcon.object", ScreenConstructor.ModalScaleSTD, SceneVersion.Version2)]
    public class InnAppIconView : UIControlV3
    {
        public event Action IconClicked = () => { };

        public ButtonNode _iconBtn;
        public ContainerNode _btnPlaceholder;

        #region Constructors

        public InnAppIconView(ContainerNode rootNode, IHierarchicContentManager contentManager)
            : base(rootNode, contentManager)
        {
            // Relies on _iconBtn having been set by InitializeComponents before this body runs.
            _iconBtn.Clicked += () => IconClicked();
        }
        #endregion Constructors

        public void SetContent(AbstractNode content)
        {
            // Clearing first leaves at most one node added through SetContent in the placeholder.
            ClearContent();
            _btnPlaceholder.AddChild(content);
        }

        public void ClearContent()
        {
            _btnPlaceholder.RemoveAllChildren();
        }

        /// <summary>
        /// These toggle the Disabled property directly, whereas IconBtn_Up posts a state-machine
        /// event instead.
        /// </summary>
        public void ActivateButton()
        {
            _iconBtn.Disabled = false;
        }

        public void DeactivateButton()
        {
            _iconBtn.Disabled = true;
        }

        public void IconBtn_Up()
        {
            _iconBtn.PostStateMachineEvent("up");
        }


        protected override void InitializeComponents()
        {
            _iconBtn = _sceneObject.FindById<ButtonNode>("IconBtn");
            _btnPlaceholder = _iconBtn.FindById<ContainerNode>("BtnPlaceholder");

            base.InitializeComponents();
        }

    }
}

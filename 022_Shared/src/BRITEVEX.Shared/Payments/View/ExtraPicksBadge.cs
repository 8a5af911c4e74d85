/*
 * A scene-backed payment page badge that shows an extra picks amount. It switches its benefits
 * container between an extra pick look and a dynamic icon look by sending named events to the
 * container's state machine.
 */
using System.IO;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Controls.V3;

namespace BRITEVEX.Shared.Payments.View
{
    [SceneResource("Popups/PaymentPage/sceneExtraPicksBadge.object")]
    public class ExtraPicksBadge : UIControlV3
    {
        public ControlNode _benefitsContainer;
        public BitmapTextNode _extraPicksPointsAmountTxt;
        public ContainerNode _placeIcons;

        public ExtraPicksBadge(ContainerNode rootNode, IHierarchicContentManager contentManager) : 
            base(rootNode, contentManager)
        {
        }

        public void SetValue(int value)
        {
            // Prefixes a plus sign, so a value of 5 displays as "+5".
            _extraPicksPointsAmountTxt.TextLineRenderer.Text = "+" + value;
        }

        public void TrySetDynamicIcon(Stream icon)
        {
            // A non-null stream switches to the ContainerIcons state and adds a new image node
            // under PlaceIcons; each such call adds another child and keeps earlier ones. A null
            // stream falls back to the ExtraPick state.
            if (icon != null)
            {
                BenefitsContainer_ContainerIcons();
                var placeIcon = new ImageStreamNode(Game);
                placeIcon.SetStream(icon);
                _placeIcons.AddChild(placeIcon);
                return;
            }

            BenefitsContainer_ExtraPick();
        }

        public void BenefitsContainer_ExtraPick()
        {
            _benefitsContainer.StateMachine.SendEvent(new ParamEvent<string>("ExtraPick"));
        }

        public void BenefitsContainer_ContainerIcons()
        {
            _benefitsContainer.StateMachine.SendEvent(new ParamEvent<string>("ContainerIcons"));
        }

        protected override void InitializeComponents()
        {
            // PlaceIcons is searched inside BenefitsContainer, so the container must be found
            // first. All fields are set before the base initialization runs.
            _benefitsContainer = _sceneObject.FindById<ControlNode>("BenefitsContainer");
            _extraPicksPointsAmountTxt = _sceneObject.FindById<BitmapTextNode>("ExtraPicksPointsAmountTxt");
            _placeIcons = _benefitsContainer.FindById<ContainerNode>("PlaceIcons");
            base.InitializeComponents();
        }
    }
}

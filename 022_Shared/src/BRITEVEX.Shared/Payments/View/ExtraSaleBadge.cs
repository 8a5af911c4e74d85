/*
 * A scene-backed sale badge that shows a percentage. Its state machine is driven by named events:
 * hide, static, and a fade-in that can also be awaited.
 */
using System.Threading.Tasks;
using Evtero.Content;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Payments.View
{
    [SceneResource("Popups/PaymentPage/sceneExtraBadge.object")]
    public class ExtraSaleBadge : UIControlV3
    {
        public ControlNode _extraBadge;
        public BitmapTextNode _percentTxt;

        public ExtraSaleBadge(ContainerNode rootNode, IHierarchicContentManager contentManager) : base(rootNode, contentManager)
        {
        }

        public Task AnimateBadgeAsync()
        {
            // Uses a default token, so the awaited fade-in cannot be cancelled from here.
            // ExtraSalePaymentOptionAnimator waits on this before counting up the percent.
            return _extraBadge.PostStateMachineEventAsync("FadeInExtraBadge", new System.Threading.CancellationToken());
        }

        public void SetSalePercent(double value)
        {
            // Formats the value with ToCommaSeparatedString and appends a percent sign. The sale
            // animator calls this with 0 first, then with interpolated values up to the discount.
            _percentTxt.ChangeText(value.ToCommaSeparatedString() + "%");
        }

        public void ExtraBadge_HideExtraBadge()
        {
            _extraBadge.StateMachine.SendEvent(new ParamEvent<string>("HideExtraBadge"));
        }

        public void ExtraBadge_StaticExtraBadge()
        {
            _extraBadge.StateMachine.SendEvent(new ParamEvent<string>("StaticExtraBadge"));
        }

        public void ExtraBadge_FadeInExtraBadge()
        {
            _extraBadge.StateMachine.SendEvent(new ParamEvent<string>("FadeInExtraBadge"));
        }

        protected override void InitializeComponents()
        {
            _extraBadge = _sceneObject.FindById<ControlNode>("ExtraBadge");
            // PercentTxt is looked up under ExtraBadge, so ExtraBadge must be assigned first.
            _percentTxt = _extraBadge.FindById<BitmapTextNode>("PercentTxt");
            base.InitializeComponents();
        }
    }
}

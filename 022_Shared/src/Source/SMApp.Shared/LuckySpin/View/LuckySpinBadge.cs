/*
 * Payment-page badge that shows the lucky spin indicator. ShowBlink plays the animation state, and
 * ShowStatic switches the same node to its static state. AddTooltip and RemoveTooltip do nothing
 * for this badge. The animation node is found by its scene id during InitializeComponents.
 */
using ContentSystem.Scenes;
using Evtero;
using Evtero.Content;
using Evtero.Events;
using Evtero.Scene.V3;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Payments.View;

namespace BRITEVEX.Shared.LuckySpin.View
{
  [SceneResource("Popups/PaymentPage/sceneLuckySpinBadge.object", ScreenConstructor.Manual, SceneVersion.Scene3_0)]
  public class LuckySpinBadge : UIControlV3, IAfterPurchaseBonusIndicator
  {
    public ControlNode _luckySpinAnimation;

    public LuckySpinBadge(ContainerNode node, IHierarchicContentManager contentManager)
      : base(node, contentManager)
    {
    }

    public void ShowBlink()
    {
      this.LuckySpinAnimation_ShowAnimation();
    }

    public void AddTooltip(UIControlV3 tooltip)
    {
    }

    public void RemoveTooltip(UIControlV3 tooltip)
    {
    }

    /// <summary>
    /// The event names must match states in the LuckySpinAnimation node's state machine.
    /// </summary>
    public void LuckySpinAnimation_ShowStatic()
    {
      this._luckySpinAnimation.StateMachine.SendEvent(new ParamEvent<string>("ShowStatic"), new object[0]);
    }

    public void LuckySpinAnimation_ShowAnimation()
    {
      this._luckySpinAnimation.StateMachine.SendEvent(new ParamEvent<string>("ShowAnimation"), new object[0]);
    }

    protected override void InitializeComponents()
    {
      this._luckySpinAnimation = this._sceneObject.FindById<ControlNode>("LuckySpinAnimation");
      base.InitializeComponents();
    }
  }
}

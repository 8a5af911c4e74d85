/*
 * View contract for an indicator that can blink and can add and remove tooltip controls.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Payments.View
{
    public interface IAfterPurchaseBonusIndicator
    {
        void ShowBlink();

        void AddTooltip(UIControlV3 tooltip);

        void RemoveTooltip(UIControlV3 tooltip);
    }
}

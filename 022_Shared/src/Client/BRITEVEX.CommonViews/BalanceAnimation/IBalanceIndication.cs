/*
 * Contract for a balance-indication view, covering its animation and sound steps, button
 * disabling, closing with a result, and access to its configuration.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.UI;

namespace BRITEVEX.CommonViews.BalanceAnimation
{
    public interface IBalanceIndication
    {
        void FadeOutAction();

        void MoneyAnim();

        void PlayCoinsSound();

        void DisableButtons();

        void CloseWithResult();

        BalanceIndicationConfiguration GetBalanceIndicationConfiguration();
    }
}

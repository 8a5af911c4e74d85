/*
 * Popup contract that adds to the amount and time indication a regular mode and a no-cards mode,
 * an hours value, a collect call, and events for collect-or-later, use-now and open.
 */
using System;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.View.Indication;

namespace BRITEVEX.ShinyWand.View.ReceivePopup
{
    public interface IShinyWandReceivedPopup : IShinyWandIndication, IPresenterView
    {
        event Action CollectOrLater;
        event Action UseNow;
        event Action Opened;
        
        void SetRegularMode();
        void SetNoCardsMode();
        void SetHours(int text);
        void Show();
        void CloseWithResult(ShinyWandResult result);
        void CollectShinyWand();
    }
}

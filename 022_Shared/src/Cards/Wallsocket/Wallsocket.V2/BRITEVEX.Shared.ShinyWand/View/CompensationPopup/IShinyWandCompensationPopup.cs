/*
 * Popup contract with the same members as the album-finished popup: Opened and Collect events, a
 * coins node, Show and ClosePopup.
 */
using System;
using Evtero.Scene.V3;
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.ShinyWand.View.CompensationPopup
{
    public interface IShinyWandCompensationPopup : IPresenterView
    {
        event Action Opened;
        event Action Collect;
        
        AbstractNode CoinsNode { get; }
        
        void Show();
        void ClosePopup();
    }
}

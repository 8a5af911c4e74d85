/*
 * View contract for the wand element. It can be shown, hidden, raised, lowered and moved to a
 * pointer position, and it raises Opened.
 */
using System;
using Evtero;
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.ShinyWand.View.ApplyScreen.Wand
{
    public interface IShinyWandView : IPresenterView
    {
        event Action Opened;
        
        void ShowWand();
        void HideWand();
        void UpWand();
        void DownWand();
        void ChangeWandPosition(Point pointerPosition);
    }
}

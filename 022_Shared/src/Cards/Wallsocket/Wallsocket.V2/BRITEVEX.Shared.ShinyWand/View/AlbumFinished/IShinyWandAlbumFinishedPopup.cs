/*
 * View contract for a popup that raises Opened and Collect, exposes a coins node, and offers Show
 * and ClosePopup.
 */
using System;
using Evtero.Scene.V3;
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.ShinyWand.View.AlbumFinished
{
    public interface IShinyWandAlbumFinishedPopup : IPresenterView
    {
        event Action Opened;
        event Action Collect;
        AbstractNode CoinsNode { get; }
        void Show();
        void ClosePopup();
    }
}

/*
 * Popup contract with async Show and Hide, a wand animation, a container for card views, and
 * Opened and SeeInAlbumClicked events. Unlike Hide, ClosePopup is synchronous.
 */
using System;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.ShinyWand.View.ChooseForMe
{
    public interface IShinyWandChooseForMePopup : IPresenterView
    {
        event Action Opened;
        event Action SeeInAlbumClicked;
        
        ContainerNode CardsContainer { get; }
        
        Task Show();
        void ShowWandAnimation();
        Task Hide();
        void ClosePopup();
    }
}

/*
 * Popup contract with an async Show, a container for description texts and a description setter.
 * It closes with a ShinyWandResult.
 */
using System;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using BRITEVEX.Presenters.Presenter;

namespace BRITEVEX.ShinyWand.View.Expired
{
    public interface IShinyWandExpiredPopup : IPresenterView
    {
        event Action Opened;

        Task Show();
        ContainerNode DescriptionTexts { get; }
        void SetDescription(string text);
        void CloseWithResult(ShinyWandResult result);
    }
}

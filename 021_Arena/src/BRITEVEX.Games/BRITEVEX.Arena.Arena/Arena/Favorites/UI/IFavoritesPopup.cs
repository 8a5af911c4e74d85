/*
 * Declares a disposable favorites popup view. It raises events for its add, remove, delete and
 * close buttons and for its waiting, action and closing animations. It exposes methods to set up
 * the favorite or non-favorite layout, switch button states, set the game name, show a delete tip
 * and start closing.
 */
using System;
using SYDENOR.Common.UI;
using Evtero;

namespace BRITEVEX.Arena.Arena.Favorites.UI
{
    public interface IFavoritesPopup : IDisposable
    {
        event Action AddToFavoritesButtonClicked;

        event Action RemoveFromFavoritesButtonClicked;

        event Action DeleteGameButtonClicked;

        event Action CloseClicked;

        event Action WaitingAnimationStarted;

        event Action WaitingAnimationCompleted;

        event Action ActionAnimationCompleted;

        event Action PopupClosedAnimationCompleted;
        
        PopupV3<Unit> Popup { get; }
        
        void SetupForNotFavoritesGame();

        void SetupForFavoritesGame();

        void DisableAllButtons();

        void EnableNotFavoritesButtons();

        void ShowPressedAddButton();

        void ShowPressedRemoveButton();

        void ShowAddedButton();

        void ShowRemovedButton();

        void SetGameName(string gameName);

        void ShowDeleteTip();

        void StartClosingAnimation();
    }
}

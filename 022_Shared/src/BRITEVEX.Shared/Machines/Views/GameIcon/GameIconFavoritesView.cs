/*
 * Drives the favourites badge on one game icon. The badge is a FavoriteButtonView that is placed
 * into the holder component when the first non-default favourites state arrives. After that, each
 * state change maps to one state-machine event on the button. Hover over the game button or the
 * badge feeds a delayed hover signal: hover-in is dispatched at once, and hover-out is dispatched
 * only after a 400 ms single-shot timer that any new hover-in cancels. Clicks and hovers are
 * dispatched on the most recent view model; Dispose detaches the button, unsubscribes and disposes
 * it.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Components;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.View;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class GameIconFavoritesView : IDisposable
    {
        private const string FavoritesIndicationHolder = "FavoritesIndicationHolder";
        /// <summary>
        /// Maps component names to containers; Get reads the first child of an entry, so each entry
        /// used must exist and have at least one child.
        /// </summary>
        private readonly Dictionary<string, ContainerNode> _components;
        private readonly GameTimer _iconHideDelayTimer;
        private readonly FavoriteButtonView _favoriteButton;
        /// <summary>
        /// Holds the default value until a non-default state is seen; leaving the default is what
        /// inserts the button.
        /// </summary>
        private FavoritesState _currentState;
        /// <summary>
        /// Starts with an empty model so that hover or click handlers firing before the first
        /// UpdateView have something to dispatch on.
        /// </summary>
        private GameIconViewModel _viewModel = new GameIconViewModel();
        /// <summary>
        /// Grace period before hover-out is reported; moving between the game button and the badge
        /// within it stops the timer, so no hover-out is sent.
        /// </summary>
        private const float HoverOutDelayMs = 400f;

        public GameIconFavoritesView(Dictionary<string, ContainerNode> components, UIFactory uiFactory)
        {
            _components = components;
            // The GameButton component's first child must be a ButtonNode, or the cast in Get
            // throws.
            this.Get<ButtonNode>("GameButton").EventOccured += (w, e) => e.FilterEvent<HoverEvent>(SuspendedHoverRaiser);
            
            _favoriteButton = uiFactory.CreateAndInitialize<FavoriteButtonView>();
            _favoriteButton.OnFavoritesButtonClicked += OnFavoritesButtonClicked;
            _favoriteButton.OnFavButtonHover += OnFavButtonHover;
            _iconHideDelayTimer = new GameTimer(HoverOutDelayMs, GameTimer.TimerMode.SingleShot);
            // Stopped straight after creation so that it only runs once a hover-out starts it.
            _iconHideDelayTimer.Stop();
            _iconHideDelayTimer.Elapsed += OnSuspendedHoverOut;
        }

        public void UpdateView(GameIconViewModel vm)
        {
            // The model is stored before the early return, so a main-featured icon still routes
            // clicks and hovers to the newest model while its badge state is left untouched.
            _viewModel = vm;
            if (vm.IsMainFeatured)
            {
                return;
            }

            // Only a change acts: an Add followed by Added posts AddedAnimShow once, and a second
            // Added update posts nothing.
            if (_currentState != vm.GameModel.FavoritesState)
            {
                // The button is inserted only when the state moves away from the default value;
                // returning to the default and leaving it again inserts it afresh.
                if (_currentState == default(FavoritesState))
                {
                    ShowIcon();
                }

                _currentState = vm.GameModel.FavoritesState;
                switch (_currentState)
                {
                    case FavoritesState.Add:
                        _favoriteButton.FavoritesIndicationContainer_AddShow();
                        break;
                    case FavoritesState.Added:
                        _favoriteButton.FavoritesIndicationContainer_AddedAnimShow();
                        break;
                    case FavoritesState.Removed:
                        _favoriteButton.FavoritesIndicationContainer_RemovedShow();
                        break;
                    case FavoritesState.Hidden:
                        _favoriteButton.FavoritesIcon_FavoritesIndicationFadeOut();
                        break;
                }
            }
        }


        private void ShowIcon()
        {
            Show(FavoritesIndicationHolder);
            // Clears the holder first so that repeated calls leave exactly one button in it.
            RemoveButton();
            Get<ContainerNode>(FavoritesIndicationHolder).AddChild(_favoriteButton);
            _favoriteButton.FavoritesIcon_FavoritesIndicationShow();
        }

        private void RemoveButton()
        {
            Get<ContainerNode>(FavoritesIndicationHolder).RemoveAllChildren();
        }

        /// <summary>
        /// Entering the badge only cancels a pending hover-out and does not dispatch hover-in.
        /// Leaving it goes through the same path as leaving the game button, which starts the
        /// timer.
        /// </summary>
        private void OnFavButtonHover(HoverEvent e)
        {
            if (e.Hover)
            {
                _iconHideDelayTimer.Stop();
            }
            else
            {
                SuspendedHoverRaiser(e);
            }
        }

        /// <summary>
        /// Example: leaving the game button starts the 400 ms timer. Entering it again within that
        /// time stops the timer, so no hover-out is dispatched.
        /// </summary>
        private void SuspendedHoverRaiser(HoverEvent e)
        {
            if (e.Hover)
            {
                OnSuspendedHoverIn();
                _iconHideDelayTimer.Stop();
            }
            else
            {
                _iconHideDelayTimer.Start();
            }
        }

        private void OnSuspendedHoverIn()
        {
            // Hover-in is suppressed once any favourites state is set, but hover-out on timer
            // expiry is always dispatched.
            if (_currentState == default(FavoritesState))
            {
                _viewModel.DispatchDelayedHover(true, _viewModel);
            }
        }

        private void OnSuspendedHoverOut()
        {
            _viewModel.DispatchDelayedHover(false, _viewModel);
        }

        private void OnFavoritesButtonClicked()
        {
            _viewModel.DispatcFavoritesButtonClicked(_viewModel);
        }

        private void Show(string component)
        {
            GameComponent c = _components[component];
            // Sets both flags; showing only one would leave the holder inactive or invisible.
            c.Active = c.Visible = true;
        }

        private T Get<T>(string component) where T : AbstractNode
        {
            // Throws if the name is missing or the first child is not a T.
            return (T)_components[component].Children[0];
        }

        public delegate GameIconFavoritesView Factory(Dictionary<string, ContainerNode> components);

        /// <summary>
        /// The button is removed from the holder and unsubscribed before it is disposed, and the
        /// timer is stopped so that it cannot fire on a disposed view.
        /// </summary>
        public void Dispose()
        {
            RemoveButton();
            _favoriteButton.OnFavoritesButtonClicked -= OnFavoritesButtonClicked;
            _favoriteButton.OnFavButtonHover -= OnFavButtonHover;
            _iconHideDelayTimer.Elapsed -= OnSuspendedHoverOut;
            _iconHideDelayTimer.Stop();
            _favoriteButton.Dispose();
        }
    }
}

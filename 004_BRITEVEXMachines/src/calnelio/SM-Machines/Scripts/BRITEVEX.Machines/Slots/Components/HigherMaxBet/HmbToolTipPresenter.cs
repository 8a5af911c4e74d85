/*
 * Loads, places and later removes one higher max bet tooltip for a host component, and exposes its
 * lifetime as a task. ShowResult creates the task and starts loading. Once the scene is attached
 * under the bottom panel holder, a timer, a touch filter for taps outside the allowed area and the
 * idle-to-make-request transition each lead to Dispose. Dispose completes the task with true,
 * detaches every handler and removes the scene. A failed load, a missing holder or a stop request
 * completes the task with false instead.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using Evtero;
using Evtero.Events;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Slots.Components.HigherMaxBet.Tooltips;
using BRITEVEX.RemoteResourcesExtensions.Assets;


namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class HmbToolTipPresenter<T> : IDisposable
        where T : SlotComponentBase, ICommandFactoryAware, IOverlayFactoryAware,
        IUIFactoryAware, INavigatorAware, IResourceTracker, IRemoteAssetsHandlerAware
    {
        private const string HolderId = "higher_max_bet_single";

        private readonly T _component;
        private readonly int _timeInterval;
        private SceneHigherMaxBet _toolTip;
        private GameTimer _timer;
        private RectangularTouchFilter _touchFilter;
        /// <summary>
        /// Set by ShowResult. Only the first result counts, since later TrySetResult calls leave it
        /// in place.
        /// </summary>
        private TaskCompletionSource<bool> _tcs;

        public HmbToolTipPresenter(T component, int timeInterval = 0)
        {
            _component = component;
            _timeInterval = timeInterval;
        }

        private void OnHideToolTip()
        {
            Dispose();
        }

        private void OnHideToolTip(Event @event)
        {
            OnHideToolTip();
        }

        private void Subscribe()
        {
            // The timer and touch filter are created only if absent, so a second call does not
            // stack them.
            if (_timer == null)
            {
                _timer = new GameTimer(_timeInterval);
                _timer.Elapsed += OnHideToolTip;
                _timer.Start();
            }

            if (_touchFilter == null)
            {
                _touchFilter = new RectangularTouchFilter(_toolTip.Game);
                _touchFilter.TouchOutsideAllowedAreas += OnHideToolTip;
                _component.Navigator.Root.EventFilters.Add(_touchFilter);
            }

            // Starting a spin from idle hides the tooltip.
            _component.StateMachine.IdleToMakeRequest.Triggered += OnHideToolTip;
        }

        private void Unsubscribe()
        {
            if (_timer != null)
            {
                _timer.Stop();
                _timer.Elapsed -= OnHideToolTip;
                _timer = null;
            }

            if (_touchFilter != null)
            {
                _touchFilter.TouchOutsideAllowedAreas -= OnHideToolTip;
                _component.Navigator.Root.EventFilters.Remove(_touchFilter);
                _touchFilter = null;
            }

            _component.StateMachine.IdleToMakeRequest.Triggered -= OnHideToolTip;
        }

        private async Task<SceneHigherMaxBet> LoadRemote()
        {
            // Skips the request when the resource component already has the assets. Otherwise it
            // waits for them, with the component's stop token cancelling the wait, and returns
            // null if the request fails.
            if (_component.ResourceAvailable)
            {
                return CreateAndInitialize();
            }

            if (await _component.RemoteAssetsHandler.RequestAndWait("external_tooltips", _component.StopToken))
            {
                return CreateAndInitialize();
            }

            return null;
        }

        private SceneHigherMaxBet CreateAndInitialize()
        {
            return _component.UIFactory.CreateAndInitialize<SceneHigherMaxBet>();
        }

        private async void Show()
        {
            bool result = false;
            if (_component != null)
            {
                var toolTip = await LoadRemote();
                if (toolTip != null)
                {
                    // The holder id is looked up in the bottom panel scene; if it is not found,
                    // the task completes with false.
                    var holder = _component.Scenes.BottomPanelScene.FindById<ContainerNode>(HolderId);
                    if (holder != null)
                    {
                        _toolTip = toolTip;
                        holder.AddChild(_toolTip);
                        _toolTip.HigherMaxBet_HigherMaxBet();
                        // A stop request here skips wiring the hide triggers and reports false.
                        if (!_component.StopToken.IsCancellationRequested)
                        {
                            Subscribe();
                            result = true;
                        }
                    }
                }
            }

            if (!result)
            {
                _tcs.TrySetResult(false);
            }
        }

        private void Hide()
        {
            if (_toolTip != null)
            {
                // Sends the hide event, then detaches the scene from its parent and disposes it.
                _toolTip.HigherMaxBet_HideHigherMaxBet();

                if (_toolTip.Parent != null)
                    _toolTip.Parent.RemoveChild(_toolTip);

                _toolTip.Dispose();
                _toolTip = null;
            }
        }

        /// <summary>
        /// Show is async void, so this returns as soon as loading starts. Callers await the task:
        /// it becomes true once the presenter is disposed, or false if the tooltip could not be
        /// shown.
        /// </summary>
        public Task ShowResult()
        {
            _tcs = new TaskCompletionSource<bool>();
            Show();
            return _tcs.Task;
        }

        /// <summary>
        /// Each step checks for null, so calling this more than once has no further effect, and the
        /// task keeps whichever result was set first.
        /// </summary>
        public void Dispose()
        {
            if (_tcs != null)
            {
                _tcs.TrySetResult(true);
            }
            Unsubscribe();
            Hide();
        }
    }
}

/*
 * Base popup for a pick-one minigame. Each button found by prefix plus a running index sends its
 * choice through the requestor component. When a non-null response arrives, the subclass's action
 * plays, and when that action ends the popup closes with Result. A click makes every button
 * untouchable before the request, so one popup sends one request. Closing or pressing back ends
 * any running action and detaches its close handler, and back also bubbles a back-to-arena event.
 */
using System;
using Evtero;
using Evtero.Actions;
using Evtero.SceneV2.Widgets;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Tournamania.Views;
using BRITEVEX.Machines.UI.Popups;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    public abstract class SelectOneMinigamePopup<T>: SYDENOR.Common.UI.Popup<T>
    {
        private readonly ScatterMinigameRequestorComponent _requestor;
        public SpinResponseEx InitialResponse { get; private set; }
        private ActionActivator _activator;
        public Button[] Buttons { get; protected set; }
        public T Result { get; protected set; }


        public ScatterMinigameRequestorComponent Requestor
        {
            get { return _requestor; }
        }

        protected SelectOneMinigamePopup(Evtero.Scene.SceneObject rootSceneObject, ScatterMinigameRequestorComponent requestor, string buttonIdPrefix = "btn_")
            : base(rootSceneObject)
        {
            _requestor = requestor;
            SubscribeButtons(buttonIdPrefix);
            Close += SelectOneMinigamePopupClose;
        }

        /// <summary>
        /// Searches btn_0, btn_1, … breadth-first and stops at the first missing index, so with
        /// btn_0 and btn_2 only btn_0 is bound. currentIndex is a fresh copy each pass, so every
        /// click handler keeps its own index rather than the final counter.
        /// </summary>
        protected virtual void SubscribeButtons(string buttonIdPrefix)
        {
            int index = 0;
            var list = new List<Button>();
            while (true)
            {
                var currentIndex = index++;
                var button = _sceneObject.BFSearch<Button>(buttonIdPrefix + currentIndex);
                if (button == null) break;
                button.Clicked += () => OnButtonClickedInternal(button, currentIndex);
                list.Add(button);
            }
            Buttons = list.ToArray();
        }


        private void SelectOneMinigamePopupClose(SYDENOR.Common.UI.OperationResult<T> obj)
        {
            StopActivator();
        }

        public virtual SelectOneMinigamePopup<T> SetInitialResponse(SpinResponseEx response)
        {
            InitialResponse = response;
            return this;
        }

        /// <summary>
        /// Maps a button index to the value sent in the request; the base sends the index
        /// unchanged, and subclasses can override this.
        /// </summary>
        public virtual int GetChoice(int index)
        {
            return index;
        }

        protected override void OnBackButton()
        {
            StopActivator();
            _requestor.DispatchBubblingEvent(BackToArenaEvent.Default);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                ContentManager.UnLoad();
            }
        }

        /// <summary>
        /// Awaits the server pick; only a non-null response starts the subclass's action, and the
        /// buttons are not made touchable again here.
        /// </summary>
        protected virtual async void OnButtonClicked(Button button, int index)
        {
            var response = await _requestor.DoRequest(GetChoice(index));
            if (response != null)
            {
                StartActivator(SelectAction(button, index, response));
            }
        }

        /// <summary>
        /// Disabling comes first, so a second tap during the await cannot send another request.
        /// </summary>
        protected void OnButtonClickedInternal(Button button, int index)
        {
            DisableButtons();
            OnButtonClicked(button, index);
        }

        /// <summary>
        /// The action's end runs ClosePopup, which closes with whatever Result the subclass set
        /// while building the action in SelectAction.
        /// </summary>
        private void StartActivator(AbstractIntervalAction action)
        {
            _activator = new ActionActivator(_sceneObject.FramePulse) { Action = action };
            _activator.Start();
            _activator.Action.Done += ClosePopup;
        }

        private void ClosePopup()
        {
            DoClose(Result);
        }

        /// <summary>
        /// Both the close and back paths call this, so it has to handle an activator that was never
        /// created.
        /// </summary>
        private void StopActivator()
        {
            if (_activator != null && _activator.Action != null)
            { 
                _activator.Action.Done -= ClosePopup;
                _activator.End();
            }
        }

        private void DisableButtons()
        {
            foreach (var button in Buttons)
            {
                button.IsTouchable = false;
            }
        }

        public abstract AbstractIntervalAction SelectAction(Button button, int index, SpinMiniGameWinResponse response);
    }
}

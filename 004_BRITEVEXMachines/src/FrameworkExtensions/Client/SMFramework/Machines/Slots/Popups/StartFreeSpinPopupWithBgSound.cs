/*
 * Introduces a round of free spins and closes either on a start-button click or by itself.
 * WithParams posts the page state "freespins{n}", or "freespinsAdd{n}" for extra spins. For extra
 * spins, or when there is no start button list, it closes once that state's enter action reports
 * Done. A start click runs HidePopup, which plays the "default" state and closes when that state
 * finishes entering, or closes at once if that state cannot be found. OnDone stops the background
 * sound, runs the OnPopupHide hook and closes the popup.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using NewMinigameEngine.Helpers;
using SYDENOR.Common.UI;

namespace BRITEVEX.Machines.UI.Popups
{
    [MachinesSceneResource("popups/start_freespins/scene.object")]
    public class StartFreeSpinPopupWithBgSound : Popup<Unit>
    {
		/// <summary>
		/// HidePopup posts this state and waits for its enter action before closing.
		/// </summary>
		private const string HideStateName = "default";
        
        protected const string DefaultStateName = "freespins{0}";
        protected const string AdditionalStateName = "freespinsAdd{0}";
        
        private readonly List<SceneObject> _freespinTexts;
        private readonly List<Button> _startButtons;
        private readonly SceneObject _pages;
        private readonly SceneObject _soundBg;
        
        public StartFreeSpinPopupWithBgSound(SceneObject rootSceneObject) : base(rootSceneObject)
		{
            _pages = _sceneObject.BFSearch<SceneObject>("pages");
            _startButtons = _sceneObject.FindAllById<Button>(FastString.Make("btn_start"));
			_freespinTexts = _sceneObject.FindAllById<SceneObject>(FastString.Make("txt_freeSpins"));
            _soundBg = _sceneObject.FindById<SceneObject>("sound_bg");

            foreach (var startButton in _startButtons)
            {
                startButton.Clicked += HidePopup;
            }
        }

        public virtual StartFreeSpinPopupWithBgSound WithParams(bool isAdditional, int? freeSpinStateNumb = null, int? freeSpinAddStateNumb = null)
        {
            // isAdditional with freeSpinAddStateNumb 5 gives "freespinsAdd5"; not additional with
            // a null number gives "freespins".
            var state = isAdditional ? string.Format(AdditionalStateName, freeSpinAddStateNumb != null ? freeSpinAddStateNumb.Value.ToString() : string.Empty) : string.Format(DefaultStateName, freeSpinStateNumb != null ? freeSpinStateNumb.Value.ToString() : string.Empty);
			_pages.StateMachine.PostEvent(new ParamEvent<FastString>(state));

			// In these cases no click will close the popup, so closing is tied to the end of the
			// state's entry.
			if (isAdditional
			    || _startButtons == null)
			{
			    var targetState = _pages.StateMachine.FindStateById<Evtero.States.State>(FastString.Make(state));
				// If the page has no state with that id, no automatic close is set up.
				if (targetState != null)
				{
					// The handler starts as null so the lambda can refer to itself and
					// unsubscribe, which makes it run only once.
					System.Action stateDone = null;
					stateDone = () =>
					{
						targetState.EnterAction.Done -= stateDone;
						OnDone();
					};
					targetState.EnterAction.Done += stateDone;
                }
            }

            return this;
        }

        public virtual StartFreeSpinPopupWithBgSound WithBgSound(bool turnBgMusic = true) 
        {
            if (turnBgMusic && _soundBg != null) _soundBg.PostStateMachineEvent("play");
            return this;
        }

        public virtual StartFreeSpinPopupWithBgSound WithFreespinCount(int count)     
        {   
			foreach(var item in _freespinTexts)
			{
                // The count is passed to ChangeText as an int, without the comma formatting the
                // end popup uses.
                item.ChangeText(count);
            }

            return this;
		}
		
		protected virtual void OnPopupHide()
		{
		}
		
		protected void OnDone()
		{
            if (_soundBg != null) _soundBg.PostStateMachineEvent("off");
			OnPopupHide();
			DoClose(Unit.Nothing);
		}
		
		private void HidePopup()
		{
			// Without a state machine there is no hide animation to wait for, so the popup closes
			// at once.
			if(_pages.StateMachine == null)
			{
				OnDone();
				return;
			}
			
			var hideState = _pages.StateMachine.FindStateById<Evtero.States.State>(FastString.Make(HideStateName));
			if(hideState == null)
			{
				OnDone();
				return;
			}
			
			// The handler removes itself before closing, so a later entry into "default" does not
			// call OnDone again.
			System.Action stateDone = null;
			stateDone = () =>
			{
				hideState.EnterAction.Done -= stateDone;
				OnDone();
			};
			// The handler is attached before the event is posted, so a Done raised while the event
			// is handled is still caught.
			hideState.EnterAction.Done += stateDone;
			
			_pages.StateMachine.PostEvent(new ParamEvent<FastString>(HideStateName));
        }

        protected override void Dispose(bool disposing)
        {
            // Button handlers are removed before base disposal so a late click cannot reach a
            // disposed popup.
            foreach (var startButton in _startButtons)
            {
                startButton.Clicked -= HidePopup;
            }
            
            base.Dispose(disposing);
            if (disposing)
            {
                ContentManager.UnLoad();
            }
        }
    }
}

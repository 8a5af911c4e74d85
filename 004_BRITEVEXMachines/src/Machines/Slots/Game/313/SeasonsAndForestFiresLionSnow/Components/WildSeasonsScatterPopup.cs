/*
 * Pick-one popup over four buttons, item_0 to item_3, whose result is the index picked. A click
 * marks that button win and the others lose and disables all of them. It then plays the pick sound
 * and the lights' play state. The popup closes with the stored index only when the enter action of
 * the lights' play state reports done.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using Evtero.States;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
	[MachinesSceneResource("popups/start_freespins/scene.object")]
	internal class WildSeasonsScatterPopup : Popup<int>
	{
		private const int ButtonsCount = 4;
		private const string ItemTemplate = "item_{0}";
		private const string LightsObjectName = "lights";
		private const string PickSoundObjectName = "pick_sound";
		private const string LoseStateName = "lose";
		private const string WinStateName = "win";
		private const string PlayStateName = "play";

		private int _resultId;

		private readonly Button[] _buttons;
		private readonly SceneObject _lights;
		private readonly SceneObject _pickSound;

		public WildSeasonsScatterPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			_buttons = Enumerable.Range(0, ButtonsCount)
				.Select(i => _sceneObject.BFSearch<Button>( string.Format( ItemTemplate, i )))
				.ToArray();

			for ( var i = 0; i < _buttons.Length; i++ )
			{
				// Copies the loop variable so each handler captures its own index.
				var index = i;
				_buttons[i].Clicked += () => OnClicked( index );
			}

			_lights = _sceneObject.BFSearch<SceneObject>(LightsObjectName);
			_pickSound = _sceneObject.BFSearch<SceneObject>(PickSoundObjectName);

			var playState = _lights.StateMachine.FindStateById<State>( PlayStateName );
			playState.EnterAction.Done += OnDone;
		}

		private void OnClicked(int index)
		{
			for ( var i = 0; i < _buttons.Length; i++ )
			{
				_buttons[i].PostStateMachineEvent( i == index ? WinStateName : LoseStateName );
				// Disabled so no second pick can change the result while the lights play.
				_buttons[i].IsTouchable = false;
			}

			_pickSound.PostStateMachineEvent(PlayStateName);
			_lights.PostStateMachineEvent(PlayStateName);

			// Stored for OnDone, which closes the popup after the lights finish.
			_resultId = index;
		}

		private void OnDone()
		{
			DoClose( _resultId );
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				// Content is unloaded only on explicit disposal, after the base cleanup.
				ContentManager.UnLoad();
			}
		}

	}
}

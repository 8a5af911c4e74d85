/*
 * Drives a free-spin counter panel from a scene object. The constructor finds the "FreeSpinsTxt"
 * text child, makes its whole model area touchable, and raises PanelClick on touch-up. It also
 * builds a toggle that posts ShowElement or HideElement to the scene's state machine. Show updates
 * the count and then switches the toggle on, and Hide switches it off.
 */
using System;
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Shared.Panels
{
	public class FreeSpinIndicator
	{
		private readonly SceneObject _sceneObject;

		private readonly TextSceneObject _freeSpinsTxt;
		private readonly ToggleAction _freeSpinsPanelToggle;

		private int _count;
		/// <summary>
		/// Starting with an empty handler lets the touch callback invoke PanelClick without a null
		/// check.
		/// </summary>
		public event Action PanelClick = () => { };

		public FreeSpinIndicator(SceneObject sceneObject)
		{
			_sceneObject = sceneObject;

			_freeSpinsTxt = _sceneObject.FindById<TextSceneObject>(FastString.Make("FreeSpinsTxt"));
			_freeSpinsPanelToggle = new ToggleAction((() => _sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("ShowElement")))),
				(() => _sceneObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("HideElement")))));

			_freeSpinsTxt.TouchableArea = new Rectangle(0, 0, _freeSpinsTxt.Model.Size.Width, _freeSpinsTxt.Model.Size.Height);
			_freeSpinsTxt.IsTouchable = true;
			_freeSpinsTxt.TouchUp += (o, touch, arg3) => PanelClick();
		}

		public SceneObject SceneObject
		{
			get { return _sceneObject; }
		}

		public int Count
		{
			get { return _count; }

			set
			{
				// Text is only reformatted on a change, and _count starts at 0, so setting 0 first
				// leaves the text as it was.
				if (_count != value)
				{
					_count = value;
					_freeSpinsTxt.Text = string.Format(AppResources.Panels_Top_scene_freeSpinsTxt_FreeSpin, _count);
				}
			}
		}

		public void Show(int value)
		{
			Count = value;
			// Toggle is called only when the toggle is off, so repeated Show calls post
			// ShowElement once and afterwards only refresh the count.
			if (!_freeSpinsPanelToggle.IsOn)
			{
				_freeSpinsPanelToggle.Toggle();
			}
		}

		public void Hide()
		{
			_freeSpinsPanelToggle.ToggleOff();
		}
	}
}

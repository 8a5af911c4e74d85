/*
 * Base class for the scatter pick scenes. It binds a fixed number of popup buttons found through
 * an id template and turns one touch into an ItemSelected index. Subclasses show the result and
 * raise ScatterEnded through EndScatter.
 */
using System;
using Evtero;
using Evtero.Input;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.ScatterMinigame.FreeSpins
{
	public abstract class AbstractScatterPopupScene
	{
		public event Action<int> ItemSelected;
		public event Action ScatterEnded;

		protected readonly SceneObject[] Buttons;
		private readonly string _btnTemplate;

		protected SceneObject PopupScene;

		protected AbstractScatterPopupScene(int buttonsCount, string btnTemplate = "item_{0}")
		{
			_btnTemplate = btnTemplate;
			Buttons = new SceneObject[buttonsCount];
		}

		public void SetPopup(SceneObject popupScene)
		{
			PopupScene = popupScene;
			for (int i = 0; i < Buttons.Length; ++i)
			{
				// With the default template and three buttons the ids are item_0, item_1 and
				// item_2, and each button's array position becomes its reported index.
				Buttons[i] = PopupScene.FindById<SceneObject>(String.Format(_btnTemplate, i));
				Buttons[i].TouchUp += ButtonOnTouchUp;
			}
		}

		private void ButtonOnTouchUp(SceneObject button, Touch down, Touch up)
		{
			var index = Array.IndexOf(Buttons, button);

			// Every button is disabled and detached before ItemSelected is raised, so only one
			// pick is reported until EnableButtons reattaches them.
			foreach (var buttonSceneObject in Buttons)
			{
				buttonSceneObject.IsTouchable = false;
				buttonSceneObject.TouchUp -= ButtonOnTouchUp;
			}

			if (ItemSelected != null)
			{
				ItemSelected(index);
			}
		}

		public void EnableButtons()
		{
			foreach (var buttonSceneObject in Buttons)
			{
				buttonSceneObject.IsTouchable = true;
				buttonSceneObject.TouchUp += ButtonOnTouchUp;
			}
		}

		protected void EndScatter()
		{
			if (ScatterEnded != null)
			{
				ScatterEnded();
			}
		}

		protected static void SetObjectChildTexts(ComplexGameComponent obj, string textName, string value)
		{
			// Sets every matching text under obj, not only the first one.
			var texts = obj.FindAllById<TextSceneObject>(textName);

			foreach (var text in texts)
			{
				text.Text = value;
			}
		}

		public abstract System.Threading.Tasks.Task ShowResultAsync(int index, ScatterFeature[] resultIDs);
	}
}

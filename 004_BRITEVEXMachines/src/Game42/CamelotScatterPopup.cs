/*
 * Runs this game's scatter pick minigame. After a pick, every button shows its multiplier, and the
 * "fly_sword" animation for the picked button is awaited. Then the shared CamelotSwordAnimator
 * moves its sword from that button's placeholder to the animator's placeholder and shows it.
 * WithAnimator must be called before any click is processed, because ProcessButtonClick calls the
 * animator directly. When the game finishes, the unpicked buttons are dimmed, followed by a fixed
 * wait. On dispose, the activator is ended only if a click gave it an action.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Games.Game42
{
	[MachinesSceneResource("popups/scatter/scene.object")]
	class CamelotScatterPopup : ScatterMinigamePopup
	{
		private SceneObject _buttonAnimation;
		private SceneObject[] _startPlaceholders;
		private ActionActivator _activator;
		private SceneObject _sound;
		private CamelotSwordAnimator _animator;

		public CamelotScatterPopup(SceneObject rootSceneObject)
			: base(rootSceneObject)
		{
			_activator = new ActionActivator(rootSceneObject.Game);
			_buttonAnimation = rootSceneObject.SceneParent.BFSearch<SceneObject>("fly_sword");
			_sound = rootSceneObject.SceneParent.BFSearch<SceneObject>("sword_sound");
			// There is one placeholder per button, looked up by id "placeholder_item_{i}", so
			// placeholder index i lines up with Buttons index i.
			_startPlaceholders = new SceneObject[Buttons.Count];
			for (int i = 0; i < Buttons.Count; i++)
				_startPlaceholders[i] = rootSceneObject.FindById<SceneObject>(string.Format("placeholder_item_{0}", i));
		}

		/// <summary>
		/// Overrides the base hook with no work.
		/// </summary>
		protected override void ConfigurePopupComponents(SpinResponseEx response) { }

		public ScatterMinigamePopup WithAnimator(CamelotSwordAnimator animator)
		{
			_animator = animator;
			return this;
		}

		protected override async Task ProcessButtonClick(SpinMiniGameWinResponse clickResult)
		{
			// Button i gets feature i's multiplier, so ScatterFeatures must have no more entries
			// than Buttons.
			for (int i = 0; i < clickResult.ScatterFeatures.Length; i++)
				Buttons[i].SetText(clickResult.ScatterFeatures[i].FreeSpinsMultiplier);

			_buttonAnimation.SetText(clickResult.WinFreeSpinsMultiplier);
			_animator.SetText(clickResult.WinFreeSpinsMultiplier);
			PressedButton.PostStateMachineEvent("pick");
			_sound.PostStateMachineEvent("play");
			// The animation name comes from the pressed button's index; the third button gives
			// "anim_2". The move below waits until this animation completes.
			await _buttonAnimation.PostStateMachineEventAsync(string.Format("anim_{0}", Buttons.IndexOf(PressedButton)));

			// The same activator is reused on every pick; InitStartActivator replaces its action
			// before it is started.
			_animator.InitStartActivator(_activator, _startPlaceholders[Buttons.IndexOf(PressedButton)]);
			_activator.Start();
			_buttonAnimation.PostStateMachineEvent("default");
			await _animator.ShowSword();
		}

		protected override async Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults)
		{
			await Task.WhenAll(UnselectedButtons.Select(p => p.PostStateMachineEventAsync("dimmed")));
			await GameTimer.Wait(2000);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			// Action is non-null only after a click assigned a move, so a popup closed without a
			// pick skips End.
			if (disposing && _activator.Action != null)
				_activator.End();
		}
	}
}

/*
 * Runs a pick-one scatter popup. An intro scene is shown over the hidden popup, and the player
 * picks an item. Every item then reveals its free spins and multiplier, and an outro scene plays
 * before the selection sequence completes. WithIntro and WithOutro must supply the load and unload
 * tasks before OnShow and before a button click, because both tasks are used without null checks.
 * The intro is removed when its button is tapped or when its "on" state's enter action finishes.
 * The outro is removed the same way, and its removal also releases the WaitAction that ends the
 * sequence built in SelectAction.
 */
using MinigameEngine.Graphics.Actions;
using MinigameEngine.Infrastructure.Executor.Extensions;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Managers;
using Evtero.SceneV2.Widgets;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using System.Threading.Tasks;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
	[MachinesSceneResource("popups/scatter/scene.object")]
	public class LoveBoatCruisePopup : SelectOneMinigamePopup<SpinMiniGameWinResponse>
	{
		private const string AnimationDimmed = "dim";
		private const string AnimationWin = "win";
		private const string FreeSpinsText = "freespin_text";
		private const string MultiplierText = "multiplier";
		private const string AnimationBlink = "blinking";

		private Task<SceneObject> _loadIntro;
		private Task _unloadIntro;
		private SceneObject _intro;

		private Task<SceneObject> _loadOutro;
		private Task _unloadOutro;
		private SceneObject _outro;

		/// <summary>
		/// Last step of the selection sequence. It stays unskipped until EndOutro sets Skip, so the
		/// sequence does not complete while the outro is on screen.
		/// </summary>
		private WaitAction _waitOutroAction;

		public LoveBoatCruisePopup(SceneObject rootSceneObject, ScatterMinigameRequestorComponent requestor)
			: base(rootSceneObject, requestor, "item_")
		{
		}

		public override void OnShow()
		{
			// Hides the popup content so only the intro is visible; EndIntro posts "show" to bring
			// it back.
			_sceneObject.PostStateMachineEvent("hide");
			AttachIntro();
		}

		private async void AttachIntro()
		{
			var intro = await _loadIntro;
			_intro = intro;
			// The maximum draw order keeps the intro above every other child of the popup.
			_intro.DrawOrder = int.MaxValue;

			var btn = _intro.FindById<Button>("btn");
			btn.TouchUp += OnSkipIntro;

			_intro.StateMachine.FindStateById("on").EnterAction.Done += EndIntro;

			_sceneObject.AddSceneAsChild(_intro);
		}

		private async void AttachOutro()
		{
			var outro = await _loadOutro;
			_outro = outro;
			_sceneObject.PostStateMachineEvent("hide");
			_outro.DrawOrder = int.MaxValue;

			var btn = _outro.FindById<Button>("btn");
			btn.TouchUp += OnSkipOutro;

			_outro.StateMachine.FindStateById("on").EnterAction.Done += EndOutro;

			_sceneObject.AddSceneAsChild(_outro);
		}

		protected override void OnButtonClicked(Button button, int index)
		{
			// Starts the outro load before the base click handling, so it loads while the pick
			// animation plays. The task given to WithOutro must be unstarted, because Task.Start
			// throws on a task that has already started.
			_loadOutro.Start();
			base.OnButtonClicked(button, index);
		}

		public override AbstractIntervalAction SelectAction(Button button, int index, SpinMiniGameWinResponse response)
		{
			Result = response;

			var dimmed = new System.Collections.Generic.List<AbstractIntervalAction>();

			// Assumes ScatterFeatures has at least one entry per button. Feature i is written onto
			// button i, so unpicked items also reveal what they held.
			for (var i = 0; i < Buttons.Length; i++)
			{
				var btn = Buttons[i];
				var scatter = response.ScatterFeatures[i];

				SetText(btn, scatter.FreeSpins, scatter.FreeSpinsMultiplier);

				if (i != index)
				{
					// btn is declared inside the loop, so each lambda dims its own button.
					dimmed.Add(new FuncAction(() => btn.PostStateMachineEvent(AnimationDimmed), true));
				}
			}
			_waitOutroAction = new WaitAction { Skip = false };
			var result = new SequenceAction(new FuncAction(() => Buttons[index].PostStateMachineEvent(AnimationBlink), true),
				new EmptyAction().WithDuration(Buttons[index].FindStateDuration(AnimationBlink)),
				new FuncAction(() => Buttons[index].PostStateMachineEvent(AnimationWin), true),
				new EmptyAction().WithDuration(Buttons[index].FindStateDuration(AnimationWin)),
				new ParallelAction(dimmed),
				new EmptyAction().WithDuration(Buttons[index].FindStateDuration(AnimationDimmed)),
				new FuncAction(AttachOutro, true),
				_waitOutroAction);

			return result;
		}

		public LoveBoatCruisePopup WithIntro(Task<SceneObject> load, Task unload)
		{
			_loadIntro = load;
			_unloadIntro = unload;
			return this;
		}

		public LoveBoatCruisePopup WithOutro(Task<SceneObject> load, Task unload)
		{
			_loadOutro = load;
			_unloadOutro = unload;
			return this;
		}

		private void OnSkipIntro(SceneObject sceneObject, Evtero.Input.Touch touch, Evtero.Input.Touch arg3)
		{
			EndIntro();
		}

		private void EndIntro()
		{
			_sceneObject.PostStateMachineEventAsync("show");
			_sceneObject.RemoveChild(_intro, ComponentRemoveMode.Dispose);
			_unloadIntro.Start();
		}

		private void OnSkipOutro(SceneObject sceneObject, Evtero.Input.Touch touch, Evtero.Input.Touch arg3)
		{
			EndOutro();
		}

		private void EndOutro()
		{
			_waitOutroAction.Skip = true;

			_sceneObject.RemoveChild(_outro, ComponentRemoveMode.Dispose);
			_unloadOutro.Start();
		}

		private void SetText(Button button, int freespins, int multiplier)
		{
			var freespinsTexts = button.FindAllById<TextSceneObject>(FreeSpinsText);
			foreach (var text in freespinsTexts)
			{
				text.Text = freespins.ToString();
			}

			var multiplierTexts = button.FindAllById<TextSceneObject>(MultiplierText);
			foreach (var text in multiplierTexts)
			{
				text.Text = "X" + multiplier;
			}
		}
	}
}

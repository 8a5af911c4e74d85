/*
 * Plays the witch variant of the scatter minigame popup. When a button is picked, its result is
 * written on it and its win animation is awaited. At the finish the unpicked buttons reveal the
 * remaining awards. Three render-target effects, found by breadth-first search in the constructor,
 * are switched on at configuration (laugh), on click (melt) and at the finish (fire).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
	[MachinesSceneResource("popups/freespins1/scene.object")]
	public class EnchantedOzWitchPopup : ScatterMinigamePopup
	{
		private readonly RenderTargetSceneObject _rtMelt;
		private readonly RenderTargetSceneObject _rtLaugh;
		private readonly RenderTargetSceneObject _rtFire;

		public EnchantedOzWitchPopup(SceneObject rootSceneObject) : base(rootSceneObject)
		{
			_rtMelt = rootSceneObject.BFSearch<RenderTargetSceneObject>("rdMelt");
			_rtLaugh = rootSceneObject.BFSearch<RenderTargetSceneObject>("rdLaugh");
			_rtFire = rootSceneObject.BFSearch<RenderTargetSceneObject>("rdFire");
		}

		protected override async Task ProcessButtonClick(SpinMiniGameWinResponse clickResult)
		{
			_rtMelt.Components.All[0].PostStateMachineEvent("on");
			SetTextValues(PressedButton, clickResult.WinFreeSpinsMultiplier, clickResult.WinFreeSpinsCount);
			await PressedButton.PostStateMachineEventAsync("win");
		}

		protected override async Task ProcessFinishSequence(List<SpinMiniGameWinResponse> clickResults)
		{
			var result = clickResults[0];
			// Awards whose multiplier differs from the won one are left for the other buttons. For
			// example, multipliers 2, 3 and 5 with 3 won leave 2 and 5, which go in order to the
			// unselected buttons.
			var freeSpins = result.ScatterFeatures.Where(f => f.FreeSpinsMultiplier != result.WinFreeSpinsMultiplier).ToList();
			var i = 0;
			_rtFire.Components.All[0].PostStateMachineEvent("on");
			foreach (var button in UnselectedButtons)
			{
				var xButton = button;
				var freeSpinInfo = freeSpins[i];
				i++;
				SetTextValues(xButton, freeSpinInfo.FreeSpinsMultiplier, freeSpinInfo.FreeSpins);
				// Every button but the last is dimmed without waiting, so the reveals play
				// together and the sequence ends when the last dim finishes. With no unselected
				// buttons the method returns at once.
				if(UnselectedButtons.IndexOf(button) != UnselectedButtons.Count-1)
				{
					xButton.PostStateMachineEvent("dimmed");
					continue;
				}
				await xButton.PostStateMachineEventAsync("dimmed");
			}
		}
		protected override void ConfigurePopupComponents(SpinResponseEx response)
		{
			_rtLaugh.Components.All[0].PostStateMachineEvent("on");
		}

		/// <summary>
		/// Writes the multiplier as "X{n}" into every "mult_wins" text and the spin count into
		/// every "winSpin" text of the button.
		/// </summary>
		private static void SetTextValues(Button button, int multiplier, int freeSpinsCount)
		{
			SetMultipleTextboxesText(
				button.FindAllById<TextSceneObject>("mult_wins"),
				"X{0}",
				multiplier);
			SetMultipleTextboxesText(
				button.FindAllById<TextSceneObject>("winSpin"),
				"{0}",
				freeSpinsCount);
		}
	}
}

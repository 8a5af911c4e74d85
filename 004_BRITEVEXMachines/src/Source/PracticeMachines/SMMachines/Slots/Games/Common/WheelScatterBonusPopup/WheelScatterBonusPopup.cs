/*
 * Shows a ten-sector wheel popup. On one press of the spin button it asks the server for a scatter
 * minigame result, spins the wheel to the chosen sector and closes with the matching prize.
 * WithRequestor must be called before the button is used. WithStopToken supplies the token that
 * decides whether a failure during the sequence is swallowed. A null server response closes the
 * popup at once with an Error result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ContentSystem.Scenes;
using Core.Controllers.Infra.Events;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using SYDENOR.Common.Model.Game;
using SYDENOR.Common.UI;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Balance;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	[MachinesSceneResource("slot/popups/scatter/scene.object", SceneVersion.V3)]
	public class WheelScatterBonusPopup : PopupV3<ScatterPopupResult>
	{
		private const int SectorsCount = 10;
		private const int DegreesPerSector = 360 / SectorsCount;

		private readonly ButtonNode _spinBtn;

		/// <summary>
		/// Keys are the sector ids returned by the server, matching the ten wheel sectors; an id
		/// outside 0-9 throws KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<int, ScatterPopupResult> _mapping =
			new Dictionary<int, ScatterPopupResult>()
			{
				{0, new ScatterPopupResult {FeaturesCount = 10, Type = ScatterPopupResultType.RegularFreespins}},
				{1, new ScatterPopupResult {FeaturesCount = 10, Type = ScatterPopupResultType.WildReelsFreespins}},
				{2, new ScatterPopupResult {FeaturesCount = 12, Type = ScatterPopupResultType.RegularFreespins}},
				{3, new ScatterPopupResult {FeaturesCount = 0, Type = ScatterPopupResultType.BonusGame}},
				{4, new ScatterPopupResult {FeaturesCount = 15, Type = ScatterPopupResultType.RegularFreespins}},
				{5, new ScatterPopupResult {FeaturesCount = 10, Type = ScatterPopupResultType.RegularFreespins}},
				{6, new ScatterPopupResult {FeaturesCount = 15, Type = ScatterPopupResultType.WildReelsFreespins}},
				{7, new ScatterPopupResult {FeaturesCount = 12, Type = ScatterPopupResultType.RegularFreespins}},
				{8, new ScatterPopupResult {FeaturesCount = 25, Type = ScatterPopupResultType.RegularFreespins}},
				{9, new ScatterPopupResult {FeaturesCount = 0, Type = ScatterPopupResultType.BonusGame}},
			};

		private ScatterMinigameRequestorComponent _requestor;
		private CancellationToken _token;

		public WheelScatterBonusPopup(ContainerNode rootNode, IHierarchicContentManager contentManager)
			: base(rootNode, contentManager)
		{
			_spinBtn = rootNode.FindById<ButtonNode>("spin");
			_spinBtn.Clicked += OnButtonClicked;
		}

		public WheelScatterBonusPopup WithRequestor(ScatterMinigameRequestorComponent minigameRequestorComponent)
		{
			_requestor = minigameRequestorComponent;

			return this;
		}

		public WheelScatterBonusPopup WithStopToken(CancellationToken token)
		{
			_token = token;

			return this;
		}

		/// <summary>
		/// The back button bubbles an OpenArenaEvent through the requestor instead of closing the
		/// popup with a result.
		/// </summary>
		protected override void OnBackButton()
		{
			DispatchBackToArenaEvent();
		}

		private void DispatchBackToArenaEvent()
		{
			_requestor.DispatchBubblingEvent(OpenArenaEvent.Default);
		}

		private async void OnButtonClicked()
		{
			try
			{
				// Detaching and disabling first keeps a second press from sending another request
				// while this one is in flight.
				_spinBtn.Clicked -= OnButtonClicked;
				_spinBtn.PostStateMachineEvent("dis");
				_spinBtn.Disabled = true;

				var response = await _requestor.DoRequest(0, ScatterWinSource.FreeSpins(), SpinCheat.None);

				ScatterPopupResult popupResult;
				if (response != null)
				{
					// Choose indexes into ScatterFeatures, and that feature's Id is the wheel
					// sector.
					var sector = response.ScatterFeatures[response.Choose].Id;

					popupResult = _mapping[sector];
					popupResult.FreespinModeId = response.FreeSpinModeId;
					await Evtero.GameTimer.Wait(500, FramePulse);

					var spinSoundNode = _sceneObject.FindById<ControlNode>("spin_sound");
					var wheelNode = _sceneObject.FindById<ControlNode>("wheel");
					var centerNode = _sceneObject.FindById<ControlNode>("center");
					spinSoundNode.PostStateMachineEvent("on");

					// The final angle is (SectorsCount - sector) * DegreesPerSector, so sector 3
					// gives 252 degrees and sector 0 gives 360.
					await wheelNode.RotateAsync(2000, 2000, 4500, 0.4f,
						(SectorsCount - sector) * DegreesPerSector);

					await centerNode.PostStateMachineEventAsync("win");

					var winAnimationNode = _sceneObject.FindById<ControlNode>("win_animation");
					winAnimationNode.PostStateMachineEvent("win");
					PlayScatterPopupSound(popupResult);

					await Evtero.GameTimer.Wait(3000, FramePulse);
				}
				else
				{
					popupResult = new ScatterPopupResult {Type = ScatterPopupResultType.Error};
				}

				DoClose(popupResult);
			}
			catch (Exception ex)
			{
				// Failures are dropped once the stop token is cancelled and rethrown otherwise.
				if (!_token.IsCancellationRequested)
				{
					throw ex;
				}
			}
		}

		/// <summary>
		/// Only BonusGame results trigger the extra win sound; derived popups can override this to
		/// add more.
		/// </summary>
		protected virtual void PlayScatterPopupSound(ScatterPopupResult popupResult)
		{
			if (popupResult.Type == ScatterPopupResultType.BonusGame)
			{
				var bonusWinSoundNode = _sceneObject.FindById<ControlNode>("bonus_win_sound");
				bonusWinSoundNode.PostStateMachineEvent("on");
			}
		}
	}
}

/*
 * Runs the scatter minigame popup when the state machine enters Scatter or BeginFreeSpins with
 * spin responses. If the current response already begins free spins with a higher count than the
 * previous one, it does nothing. Otherwise it gathers the positions of scatter icons and the
 * slot_start scene object, then shows the popup with a fade. When the popup completes, it marks
 * free spins as begun and not a gift, adds the popup's result to the count and raises
 * OnFreeSpinEvent. After the popup it resumes the state machine whether or not the popup
 * completed.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Entities;
using Evtero.Scene;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game29
{
	internal class StarsStarletsScatterMinigameComponent : SlotComponentBase
	{
		private const int ScatterIconIndex = 1;
		private readonly MachinesUIFactory _uiFactory;
		private readonly IOverlayFactory _overlayFactory;

		public StarsStarletsScatterMinigameComponent(
			MachinesUIFactory uiFactory,
			IOverlayFactory overlayFactory)
		{
			_uiFactory = uiFactory;
			_overlayFactory = overlayFactory;
		}

		protected override void OnInitialize()
		{
			SetViewContext(GameViewContext);
		}

		protected override void OnStart()
		{
			StateMachine.Scatter.ParamedEntered += StartScatterMinigame;
			StateMachine.BeginFreeSpins.ParamedEntered += StartScatterMinigame;
		}

		protected override void OnStop()
		{
			StateMachine.Scatter.ParamedEntered -= StartScatterMinigame;
			StateMachine.BeginFreeSpins.ParamedEntered -= StartScatterMinigame;
		}

		private async void StartScatterMinigame(SpinResponseEx current, SpinResponseEx previous)
		{
			// previous is read only when IsBegin is true. For example, IsBegin with counts 10
			// against 0 returns here without showing the popup or calling Resume.
			if (current.FreeSpins.IsBegin && current.FreeSpins.Count > previous.FreeSpins.Count)
				return;

			var positions = FindScatterIconsPositions(current);
			var slotStart = FindSlotStart();
			var output = await this.
				CreateAndShowPopup(
					_overlayFactory, 
					() => _uiFactory.CreateAndInitialize<StarsStarletsScatterPopup>(ResourceManager).WithSlotScenes(Scenes).WithButtonPositions(positions).WithSlotStart(slotStart),
					null,
					new FadeShowingBeahaviour()
				);

			// For example, a count of 5 and a result of 3 become 8, and the bubbled event carries
			// 8.
			if (output.IsCompleted)
			{
				current.FreeSpins.IsBegin = true;
				current.FreeSpins.IsGift = false;
				current.FreeSpins.Count += output.Result;

				Parent.DispatchBubblingEvent(new OnFreeSpinEvent(current.FreeSpins.Count));
			}

			StateMachine.Resume();
		}

		/// <summary>
		/// Walks ViewReels as reel i and row j. Each cell equal to the scatter id yields the
		/// Position component of the stopped entity at that reel and row. As an iterator, it runs
		/// only when the caller enumerates it.
		/// </summary>
		private IEnumerable<Vector2D> FindScatterIconsPositions(ReelsEngine.BaseGame.ReelNetAPI.SpinResponse current)
		{
			var result = current.ViewReels;
			var positionComponentIndex = GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position);
			for (int i = 0; i < result.Count; i++)
			{
				for (int j = 0; j < result[i].Count; j++)
				{
					if (result[i][j] == ScatterIconIndex)
					{
						var entity = GameEnvironment.ReelEngine.GetStopedEntity(i, j);
						var position = entity.Get<Vector2D>(positionComponentIndex);
						yield return position;
					}
				}
			}
		}

		private SceneObject FindSlotStart()
		{
			return GameEnvironment.RootScene.FindById<SceneObject>("slot_start");
		}
	}
}

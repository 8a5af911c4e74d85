/*
 * Two free-spin indicators. The first writes the free-spin count into an fs_counter text node. The
 * second also switches a txt_counter node between its spin and spins states.
 */
using Evtero.Components;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.FreeSpinsIndicator;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Slots.Components
{
	class CustomFreeSpinsIndicatorComponent : FreeSpinsIndicatorComponent
	{
		protected BitmapTextNode FsCounter;
		protected override void OnInitialize()
		{
			FsCounter = GameEnvironment.RootScene.FindById<BitmapTextNode>("fs_counter");
			base.OnInitialize();
		}

		protected override void UpdateIndicator(SpinResponseEx response)
		{
			// With no fs_counter node in the scene, the base indicator logic runs instead. With
			// one, the text changes only while the slot is in free spins.
			if (FsCounter == null)
			{
				base.UpdateIndicator(response);
				return;
			}
			if (GameEnvironment.SlotState.IsFreespins)
				FsCounter.TextLineRenderer.Text = response.FreeSpins.Count.ToString();
		}
	}

	class CustomFreeSpinsIndicatorWithSingularComponent : CustomFreeSpinsIndicatorComponent
	{
		protected const string SpinId = "spin";
		protected const string SpinsId = "spins";
		protected ControlNode TxtCounter;
		private const string TxtCounterName = "txt_counter";
		protected override void OnInitialize()
		{
			base.OnInitialize();
			TxtCounter = GameEnvironment.RootScene.FindById<ControlNode>(TxtCounterName);
		}

		protected override void UpdateIndicator(SpinResponseEx response)
		{
			// The state is set before the count text is updated. A count of exactly 1 selects
			// spin, and any other count selects spins.
			if (TxtCounter.IsInitialized)
				TxtCounter.ToState(response.FreeSpins.Count == 1 ? SpinId : SpinsId);
			base.UpdateIndicator(response);
		}
	}
}

/*
 * A free-spin indicator that writes the remaining count into every fs_counter node and sets a
 * singular or plural label on every free_spin_s text node. It switches the fs_indicator holder to
 * its show or default state as the indicator is shown or hidden. Hiding blanks the labels with the
 * first RemainingTexts entry.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Components;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.FixedFreeSpinsIndicator;
using Evtero.Fsm;

namespace BRITEVEX.Machines.Slots.Components
{
	public class BothSidesFreeSpinsIndicatorComponent: FixedFreeSpinsIndicatorComponent
	{
		private IEnumerable<BitmapTextNode> _freeSpinCounters;
		private ControlNode _freeSpinCounterHolder;
		private IEnumerable<MultilineBitmapTextNode> _freeSpinRemainingTexts;
		/// <summary>
		/// Index 0 is the empty label used on hide, index 1 is the singular label and index 2 is
		/// the plural label.
		/// </summary>
		public string[] RemainingTexts = { string.Empty, TextResources.AppResources.Custom_freeSpinRemainingTxt_FreeSpin,  TextResources.AppResources.Custom_freeSpinsRemainingTxt_FreeSpin };

		protected override void OnInitialize()
		{
			_freeSpinCounterHolder = GameEnvironment.RootScene.FindById<ControlNode>("fs_indicator");
			_freeSpinCounters = GameEnvironment.RootScene.FindAllById<BitmapTextNode>("fs_counter");
			_freeSpinRemainingTexts = GameEnvironment.RootScene.FindAllById<MultilineBitmapTextNode>("free_spin_s");
			base.OnInitialize();
		}

		protected override void BeginFreeSpinsOnParamedExited(SpinResponseEx current, SpinResponseEx previous)
		{
			// The base exit handling is skipped whenever IsBeginFreeSpins holds for this
			// transition.
			if(!IsBeginFreeSpins(current, previous))
				base.BeginFreeSpinsOnParamedExited(current, previous);
		}

		protected override void UpdateIndicator(SpinResponseEx response)
		{
			SetFsValue(response.FreeSpins.Count);
		}

		protected void SetFsValue(int fsCount)
		{
			_freeSpinCounters.ChangeText(fsCount);
			// Any count other than 1 uses the plural label, so a count of 0 shows
			// RemainingTexts[2].
			_freeSpinRemainingTexts.ChangeText(fsCount != 1 ? RemainingTexts[2] : RemainingTexts[1]);
		}
		protected override void ShowIndicator()
		{
			_freeSpinCounterHolder.ToState("show");
			base.ShowIndicator();
		}
		protected override void HideIndicator()
		{
			_freeSpinRemainingTexts.ChangeText(RemainingTexts[0]);
			_freeSpinCounterHolder.ToState("default");
			base.HideIndicator();
		}
	}
}

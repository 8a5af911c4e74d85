/*
 * Creates the default icon enumerator sized by the slot's columns and rows, publishes it on
 * GameEnvironment, then gives it the spin strips and the initial reels; subclasses override the
 * three virtual methods to change where these come from.
 */
using System.Collections.Generic;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
	public class IconEnumeratorComponent : SlotComponentBase
	{
		protected override void OnInitialize()
		{
			GameEnvironment.IconEnumerator = CreateIconEnumerator();
			GameEnvironment.IconEnumerator.SetSpinedReels(GetSpinedReels());
			GameEnvironment.IconEnumerator.SetInitialReels(GetInitialReels());
		}

		protected virtual IIconEnumerator CreateIconEnumerator()
		{
			return new DefaultIconEnumerator(Params.SlotColumns, Params.SlotRows);
		}

		protected virtual List<List<int>> GetInitialReels()
		{
			return StartGameResponse.InitialReels;
		}

		protected virtual List<List<int>> GetSpinedReels()
		{
			return StartGameResponse.SpinedReels;
		}
	}
}

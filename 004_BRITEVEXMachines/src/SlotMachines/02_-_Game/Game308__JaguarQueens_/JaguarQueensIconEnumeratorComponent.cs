/*
 * Replaces _freeSpinReels with the transpose of FreeSpinConfig.SpinedReels: list i gathers element
 * i of every row, so 3 rows of 5 give 5 lists of 3. The count comes from the first row.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game308
{
	class JaguarQueensIconEnumeratorComponent : FreeSpinsTruncatedIconEnumeratorComponent
	{
		protected override void OnInitialize()
		{
			base.OnInitialize();

			_freeSpinReels = new List<List<int>>();
			for (int i = 0; i < GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels[0].Count(); i++)
				_freeSpinReels.Add(GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels.Select(spinedReel => spinedReel[i]).ToList());
		}
	}
}

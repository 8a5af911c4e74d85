/*
 * Fills a whole fake reel with the view reel's bottom icon when its last two icons match and that
 * icon is not excluded. Otherwise, when a config is given, it copies that reel's configured ids
 * position by position.
 */
using System.Linq;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Rules
{
	public class ReplaceWithStackIfViewReelContainsStackOnBottom : ReplaceWithStackIfViewReelContainsStack
	{
		private readonly IReadOnlyList<IReadOnlyList<int>> _config;
		private readonly IReadOnlyList<int> _excludedIcons;

		public ReplaceWithStackIfViewReelContainsStackOnBottom(IReadOnlyList<IReadOnlyList<int>> config, IReadOnlyList<int> excludedIcons = null)
		{
			_config = config;
			_excludedIcons = excludedIcons;
		}

		protected override void PatchReel(IFakeReel reel, IReadOnlyList<int> viewReel, int reelIndex)
		{
			if (ViewReelContainsStackOnBottom(viewReel))
			{
				// For example, a view reel of [4, 2, 9, 9] fills the reel with 9; if 9 is
				// excluded, the config path is taken instead.
				FillReel(reel, viewReel[viewReel.Count - 1]);
			}
			else
			{
				if (_config != null)
				{
					for (int i = 0; i < reel.Count; i++)
					{
						// The config must hold a row for this reel index with at least as many ids
						// as the reel has positions.
						reel[i].Id = _config[reelIndex][i];
					}
				}
			}
		}

		private bool IconIsInExcludedList(int icon)
		{
			if (_excludedIcons == null)
			{
				return false;
			}
			return _excludedIcons.Contains(icon);
		}

		/// <summary>
		/// Needs at least two icons on the view reel, because the last two are read.
		/// </summary>
		private bool ViewReelContainsStackOnBottom(IReadOnlyList<int> viewReel)
		{
			int firstLastIcon = viewReel[viewReel.Count - 1];
			int secondLastIcon = viewReel[viewReel.Count - 2];

			return !IconIsInExcludedList(firstLastIcon) && firstLastIcon == secondLastIcon;
		}
	}
}

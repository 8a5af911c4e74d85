/*
 * Runs a caller-supplied predicate against the visible reels once per configured icon and stops at
 * the first icon for which it holds. An icon may limit the check to listed reel indexes; otherwise
 * all reels are passed.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates
{
	public class DetectReelsIconInfoOnViewReelsCommand : ICommandWithResult<bool>
	{
		private readonly ReelsIconInfo[] _reelsIconInfos;
		private readonly IReadOnlyList<IReadOnlyList<int>> _viewReels;
		private readonly System.Func<IReadOnlyList<IReadOnlyList<int>>, int[], int, bool> _predicateFunc;

		public DetectReelsIconInfoOnViewReelsCommand(ReelsIconInfo[] reelsIconInfos, IReadOnlyList<IReadOnlyList<int>> viewReels, System.Func<IReadOnlyList<IReadOnlyList<int>>, int[], int, bool> predicateFunc)
		{
			_reelsIconInfos = reelsIconInfos;
			_viewReels = viewReels;
			_predicateFunc = predicateFunc;
		}

		public bool Result { get; private set; }

		public void Execute()
		{
			// The default indexes cover every visible reel, e.g. 5 reels give {0, 1, 2, 3, 4}.
			var defaultIndices = Enumerable.Range(0, _viewReels.Count).ToArray();

			// With no icons the loop never runs and Result stays false; otherwise Result is true
			// only if some icon matched, since the loop breaks on the first match.
			foreach (var reelsIconInfo in _reelsIconInfos)
			{
				var reelIndexes = SelectReelIndexes(reelsIconInfo, defaultIndices);

				Result = _predicateFunc(_viewReels, reelIndexes, reelsIconInfo.IconIndex);

				if (Result)
				{
					break;
				}
			}
		}

		private int[] SelectReelIndexes(ReelsIconInfo iconInfo, int[] defaultIndices)
		{
			// A null list and an empty list are treated the same way, meaning all reels.
			return iconInfo.ReelIndexes == null || iconInfo.ReelIndexes.Length == 0 ? defaultIndices : iconInfo.ReelIndexes;
		}
	}
}

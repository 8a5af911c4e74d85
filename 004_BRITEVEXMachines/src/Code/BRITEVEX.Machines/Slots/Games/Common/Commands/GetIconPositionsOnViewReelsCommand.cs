/*
 * Scans a view-reel grid reel by reel and line by line. For every cell whose symbol is one of the
 * given icon ids, it collects the position from ReelsProbe.GetIconPosition, so positions come out
 * in reel-major order.
 */
using System.Collections.Generic;
using Linq.Extras;
using Evtero.Ext;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class GetIconPositionsOnViewReelsCommand : ICommandWithResult<int[]>
	{
		private readonly int[] _iconIds;
		private readonly List<List<int>> _viewReels;

		public GetIconPositionsOnViewReelsCommand(
			int[] iconIds,
			List<List<int>> viewReels)
		{
			_iconIds = iconIds;
			_viewReels = viewReels;
		}

		public void Execute()
		{
			var positions = new List<int>();
			for (var reel = 0; reel < _viewReels.Count; reel++)
			{
				for (var line = 0; line < _viewReels[reel].Count; line++)
				{
					if (_iconIds.IndexOf(_viewReels[reel][line]) > -1)
					{
						positions.Add(ReelsProbe.GetIconPosition(reel, line, _viewReels.Count));
					}
				}
			}

			Result = positions.ToArrayOrSelf();
		}

		public int[] Result { get; private set; }
	}
}

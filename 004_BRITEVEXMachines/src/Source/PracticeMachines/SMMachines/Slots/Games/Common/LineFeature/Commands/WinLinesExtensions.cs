/*
 * Queries which icon positions on the reels belong to win lines. HasScatterLine reports whether
 * any scatter line is made up only of positions holding scatter icons. The other two methods
 * collect the icon infos whose Position appears in a line's IconsIndexes, either for one line or
 * merged across all lines without duplicates.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using SYDENOR.Common.Model.Features.Equality;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using ReelsEngine.GlobalProvider;
using ReelsEngine.BaseGame.IconsConfigParsing;
using BRITEVEX.Machines.Slots.Components.Balance;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public static class WinLinesExtensions
	{
		public static bool HasScatterLine(this IReadOnlyList<Line> winLines,
			IReadOnlyList<ReelLinePositionIconInfo> icons, IReadOnlyList<int> scatterIndexes)
		{
			var scatterLines = winLines.Where(p => p.IsScatter);
			var scatterIcons = icons.Where(info => scatterIndexes.Contains(info.IconId));

			return scatterLines.Any(HasScatterIcons(scatterIcons));
		}

		private static System.Func<Line, bool> HasScatterIcons(IEnumerable<ReelLinePositionIconInfo> scatterIcons)
		{
			// All over an empty IconsIndexes is true, so a scatter line with no positions counts
			// as found.
			return line => line.IconsIndexes.All(HasScatterIconsPositions(scatterIcons));
		}

		private static System.Func<int, bool> HasScatterIconsPositions(IEnumerable<ReelLinePositionIconInfo> scatterIcons)
		{
			return iconPosition => scatterIcons.Any(info => info.Position == iconPosition);
		}

		public static ReelLinePositionIconInfo[] GetUniqueIconsInWinLines(this IReadOnlyList<Line> winLines,
			IReadOnlyList<ReelLinePositionIconInfo> icons)
		{
			// The set drops icons shared by crossing lines: lines using positions {0,1,2} and
			// {2,3,4} yield five icons, not six.
			var uniqueIcons = new HashSet<ReelLinePositionIconInfo>();
			foreach (var winLine in winLines)
			{
				uniqueIcons.UnionWith(winLine.GetIconsFromWinLine(icons));
			}

			return uniqueIcons.ToArray();
		}

		public static ReelLinePositionIconInfo[] GetIconsFromWinLine(this Line winLine,
			IReadOnlyList<ReelLinePositionIconInfo> icons)
		{
			return icons.Where(i => winLine.IconsIndexes.Contains(i.Position)).ToArray();
		}
	}
}

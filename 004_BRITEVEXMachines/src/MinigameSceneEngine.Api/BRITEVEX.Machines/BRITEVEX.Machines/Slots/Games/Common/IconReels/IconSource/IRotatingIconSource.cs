/*
 * Supplies the next icon for a reel and line, plus dimensions.
 */
using Evtero;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.IconSource
{
	public interface IRotatingIconSource
	{
		IconsInfo GetNextIcon(int reel, int line);

		Size Dimensions { get; }
	}
}

/*
 * Holds three settable arrays of per-sub-view spin data. The arrays hold reel grids as lists of
 * int lists, win lines, and active-engine flags read from the response.
 */
using System.Collections.Generic;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public interface IMultiEngineResponseHolder
    {
        List<List<int>>[] SubViewReels { get; set; }
		List<Line>[] SubWinLines { get; set; }
		bool[] ActiveEnginesFromResponse { get; set; }
	}
}

/*
 * Reports a wild size and computes an icon's position and index from the icon, reel, line and the
 * visible reel table.
 */
using System.Collections.Generic;

namespace ReelsEngine
{
    public interface IWildEnumerator
    {
        int WildSize { get; }
        int GetIconPosition(int icon, int reel, int line, List<List<int>> viewReels);
        int GetIconIndex(int icon, int reel, int line, List<List<int>> viewReels);
    }
}

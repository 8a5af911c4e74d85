/*
 * Takes initial and spun reel tables as nested integer lists, then hands out icon ids per reel and
 * enumeration index; win tapes are set per reel and win indices per reel and line.
 */
using System.Collections.Generic;

namespace ReelsEngine
{
    public interface IIconEnumerator
    {
        void SetInitialReels(List<List<int>> initialReels);
        void SetSpinedReels(List<List<int>> spinedReels);
        int GetNext(int reelIndex, uint entityEnumerationIndex);
        int GetInitial(int reelIndex, uint entityEnumerationIndex);
        void SetWinTapes(int reel, IEnumerable<int> tapes);
        void SetWinIndex(int reel, int line, int winIndex);
    
        void SetMappedWinIndex(int reel, int line, uint enumerationId);
    }
}

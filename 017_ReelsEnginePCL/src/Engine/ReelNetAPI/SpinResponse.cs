namespace ReelsEngine.BaseGame.ReelNetAPI
{
    using System.Collections.Generic;

    public class Line
    {
        // LineIndex is an index of paylne in paytable.
        public int LineIndex;
        // IconsIndexes are line icons indexes (i.e. which icon in one reel forms this line)
        public List<int> IconsIndexes;
        // WinAmount is total amount of money won by this line.
        public double WinAmount;
        public bool IsBonus;
        public bool IsScatter;
        public double WinMultiplier = 1;
    }

    public class FreeSpin
    {
        public bool IsBegin;
        public bool IsGift;
        public int Count;
    }

    public class SpinResponse
    {
        public List<List<int>> ViewReels;

        public List<Line> WinLines;

        public FreeSpin FreeSpins;

        public bool IsBonus;

        public bool IsScatter;
    }
}

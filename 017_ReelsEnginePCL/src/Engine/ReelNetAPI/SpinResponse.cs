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
        // IsBonus/IsScatter: the server marks the line as paid by bonus/scatter icons (NRE winLines bonus/scatter, ORE win_lines is_bonus/is_scatter).
        public bool IsBonus;
        public bool IsScatter;
        // WinMultiplier: what the line's win was multiplied by (the game mode's generated lines pay x1).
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

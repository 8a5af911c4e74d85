namespace BRITEVEX.Machines
{
    /// <summary>How big a spin's or a bonus's win is, as the server marks it (ProviderHelper.GetWinType: 101 big, 102 big and dust, 103 mega).</summary>
    public enum WinType
    {
        None,
        Normal,
        BigWin,
        BigWinAndDust,
        MegaWin,

        /// <summary>MiniGame33's finish popup's name for a win that is not big (the server's bonusFinishType 1).</summary>
        SmallWin = Normal,

        /// <summary>No big win, as XInRowPopupComponentBase names it.</summary>
        Non = None
    }
}

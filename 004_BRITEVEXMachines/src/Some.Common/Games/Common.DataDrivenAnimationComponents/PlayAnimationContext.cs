/*
 * Holds four readonly flags named for points around win-line playback. Each flag is set once in
 * the constructor and defaults to false, so new PlayAnimationContext(afterWinLines: true) sets
 * only AfterWinLines.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents
{
    public class PlayAnimationContext
    {
        #region Properties

        public readonly bool BeforeWinLines;
        public readonly bool BeforeGeneralWinLine;
        public readonly bool AfterGeneralWinLine;
        public readonly bool AfterWinLines;
        #endregion

        #region Constructor

        public PlayAnimationContext(
            bool beforeWinLines = false, 
            bool beforeGeneralWinLine = false, 
            bool afterGeneralWinLine = false, 
            bool afterWinLines = false)
        {
            BeforeWinLines = beforeWinLines;
            BeforeGeneralWinLine = beforeGeneralWinLine;
            AfterGeneralWinLine = afterGeneralWinLine;
            AfterWinLines = afterWinLines;
        }
        #endregion
    }
}

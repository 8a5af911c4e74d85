/*
 * Payloads for empty grid cells. PageSpaceData is a marker with no data. PageSeparatorData carries
 * a width and a flag saying whether to show the new-game indicator.
 */
namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class PageSpaceData
    {
    }

    public class PageSeparatorData : BRITEVEX.Games.API.Model.ArenaIconViewModel
    {
        public int SeparatorWidth;
        public bool IsNewGameIndicator;

        public PageSeparatorData(int separatorWidth, bool newGameIndicator)
        {
            IsNewGameIndicator = newGameIndicator;
            SeparatorWidth = separatorWidth;
        }

        /// <summary>
        /// Uses a separator width of 0.
        /// </summary>
        public PageSeparatorData(bool newGameIndicator) : this(0, newGameIndicator)
        {
        }
    }
}

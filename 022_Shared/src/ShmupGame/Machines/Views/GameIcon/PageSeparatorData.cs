namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class PageSpaceData
    {
    }

    // An item of the newer lobby's arena model too (ArenaModelBuilder, FaceliftArenaPanel put separators among the icons).
    public class PageSeparatorData : BRITEVEX.Games.API.Model.ArenaIconViewModel
    {
        public int SeparatorWidth;
        public bool IsNewGameIndicator;

        public PageSeparatorData(int separatorWidth, bool newGameIndicator)
        {
            IsNewGameIndicator = newGameIndicator;
            SeparatorWidth = separatorWidth;
        }

        // The newer lobby's separators (EmptyPageSeparatorData, FaceliftPageSeparatorData) take their width from the table.
        public PageSeparatorData(bool newGameIndicator) : this(0, newGameIndicator)
        {
        }
    }
}

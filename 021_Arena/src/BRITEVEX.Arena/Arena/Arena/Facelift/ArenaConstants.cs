/*
 * Grid sizes for the arena pages: 2 rows by 4 columns gives 8 games per page by default, and a
 * banner takes one column, leaving 3.
 */
namespace BRITEVEX.Arena.Arena.Arena.Facelift
{
    public static class ArenaConstants
	{
        public const int Rows = 2;
        public const int Columns = 4;
        public const int ColumnsWithBanner = Columns - 1;
        public const int EmptyPageSeparatorWidth = 0;
        public const int OneRoomArenaGamesPerPage = 2;
        public const int MaxSupportedVisibleExtraItem = 100;
        public const int DefaultGamesPerPage = Rows * Columns;
    }
}

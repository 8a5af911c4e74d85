/*
 * SlotoClub progress display modes: regular, in club, or bonus.
 */
namespace BRITEVEX.Arena.Panels.TopPanelParts.SlotoClub
{
    public enum SlotoClubProgressMode
    {
        Regular,

        InClub,

        Bonus
    }
}

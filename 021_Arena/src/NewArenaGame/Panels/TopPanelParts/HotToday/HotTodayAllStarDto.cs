/*
 * Shape read from a dynamic asset; Enabled defaults to false.
 */
namespace BRITEVEX.Arena.Panels.TopPanelParts.HotToday
{
    public class HotTodayAllStarDto
    {
        public bool Enabled;
    }
}

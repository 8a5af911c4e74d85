/*
 * Maps a panel index to the asset path of one of four round-one panels.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample
{
    public static class PanelHelper
    {
        public static string GetPanelPathByIndex(int index)
        {
            // Indexes 0 to 2 get their own panel, and every other value, negative or 3 and up,
            // falls back to panel_3.
            switch (index)
            {
                case 0:
                    return "bonus/round1/panel_0.object";
                case 1:
                    return "bonus/round1/panel_1.object";
                case 2:
                    return "bonus/round1/panel_2.object";
                default:
                    return "bonus/round1/panel_3.object";
            }
        }
    }
}

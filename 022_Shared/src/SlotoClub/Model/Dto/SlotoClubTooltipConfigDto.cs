/*
 * Tooltip settings: two numeric scope arrays that start empty, and a hidden-mode flag that
 * defaults to true.
 */
namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public class SlotoClubTooltipConfigDto
    {
        public double[] goalMesageScope = new double[0];
        public double[] gainBonusModeMesageScope = new double[0];
        public bool isTooltipHiddenMode = true;
    }
}

/*
 * Input for the adventure info screen: the view context and the power-up duration in seconds.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.Adventures.API.Model
{
    public class AdventureInfoScreenModel
    {
        public IViewContext ViewContext;

        public int PowerUpDurationSec;
    }
}
